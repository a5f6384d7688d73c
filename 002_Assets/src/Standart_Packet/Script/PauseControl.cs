/*
 * Pause-menu button whose inspector flags choose its action: pausing opens the menu, shows an
 * interstitial and freezes time outside multiplayer, while resume, restart and main menu restore
 * time and audio. Restart and main menu go through the Loading scene, with LoadLevel.LevelName as
 * the target.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PauseControl : MonoBehaviour
{
	public bool isPause;

	public bool isResume;

	public bool isRestart;

	public bool isMainMenu;

	public GameObject PauseMenu;
		
	public GameObject FullScreenAd;
	
	public GameObject MainMenuButton;

	public GameObject RestartButton;

	
	public virtual void Start()
	{
		if (GameManager.GameType == "Welcome") MainMenuButton.SetActive(false);
        FullScreenAd = GameObject.Find("Interstitial Ad");
    }
	
	public virtual void OnClick()
	{
		if (isPause) {
			PauseMenu.SetActive(true);
			if (GameManager.GameType != "Multiplayer")
            {
                // Saved PauseAd alternates between 0 and 1, so successive pauses switch between
                // the two banner messages; with no saved key the first pause uses ShowBanner.
                if (PlayerPrefs.HasKey("PauseAd"))
                {
                    if (PlayerPrefs.GetInt("PauseAd") == 0)
                    {
						//Ads Manager
						FullScreenAd.SendMessage("ShowBanner");
						PlayerPrefs.SetInt("PauseAd", 1);
					}
                    else if (PlayerPrefs.GetInt("PauseAd") == 1)
                    {
						//Ads Manager
						FullScreenAd.SendMessage("ShowUnityBanner");
						PlayerPrefs.SetInt("PauseAd", 0);
					}
                } else
                {
					//Ads Manager
					FullScreenAd.SendMessage("ShowBanner");
					PlayerPrefs.SetInt("PauseAd", 1);
                }
				// In multiplayer, time keeps running and the restart button is hidden instead.
				Time.timeScale = 0;
			} else
            {
	
				if(GameManager.GameType=="Multiplayer")RestartButton.SetActive(false);
				
			}
			AudioListener.pause = true;
		}
		if (isResume) {
			Time.timeScale = 1;
			AudioListener.pause = false;
			PauseMenu.SetActive(false);
		}
		if (isRestart) {
			Time.timeScale = 1;
			AudioListener.pause = false;
			LoadLevel.LevelName = Application.loadedLevelName;
			SceneManager.LoadScene("Loading");
		}
		if (isMainMenu) {
			Time.timeScale = 1;
			AudioListener.pause = false;
			LoadLevel.LevelName = "Garage";
			SceneManager.LoadScene("Loading");
		}
	}
}
