/*
 * Closes its menu by deactivating myMain. Before that, it reopens the car series menu when
 * isPrestige is set, and switches from multiplayer setup back to the previous menu when isConnect
 * is set. With isQuit set it quits the application instead.
 */
using UnityEngine;

[System.Serializable]
public class CloseButton : MonoBehaviour {
	public GameObject myMain;
	public bool isQuit;
	public bool isPrestige;
	public GameObject CarSeriesMain;
	public bool isConnect;
	public GameObject PreviousMenu;
	public GameObject SetupMultiplayer;
	public virtual void OnClick ()
	{
		if(!isQuit){
			if(isPrestige)
				CarSeriesMain.SetActive(true);
			if(isConnect){
				PreviousMenu.SetActive(true);
				SetupMultiplayer.SetActive(false);
			}
			myMain.SetActive(false);
		}else{
			Application.Quit();
		}
	}
}
