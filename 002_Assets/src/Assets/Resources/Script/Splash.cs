/*
 * Runs the splash sequence: the company logo for three seconds, then the game logo for three more.
 * Then it shows the welcome screen if no Welcome key is saved, or the disclaimer if one is, and
 * asks for a banner on Android. Start also keeps a launch counter in ObscuredPrefs, and LoadGarage
 * goes to the Garage through the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Splash : MonoBehaviour {

	public GameObject CompanyLogo;
	public GameObject GameLogo;
	public GameObject Disclaimer;
	public GameObject WelcomeScreen;
	public GameObject InterstitialAd;

	private int gameStarted;

	public virtual void Start (){
		StartCoroutine(Show());
		
		// The first launch stores 0, and each later launch stores the saved value plus one, so the
		// third launch stores 2.
		if (ObscuredPrefs.HasKey("GameStarted"))
		{
			gameStarted = ObscuredPrefs.GetInt("GameStarted");
			ObscuredPrefs.SetInt("GameStarted", gameStarted+1);	
		}else   
			ObscuredPrefs.SetInt("GameStarted", 0);

	}

	public virtual IEnumerator Show (){
		yield return new WaitForSeconds(3);
		
		CompanyLogo.SetActive(false);
		GameLogo.SetActive(true);
		
		yield return new WaitForSeconds(3);
		
		if (!ObscuredPrefs.HasKey("Welcome")){
			GameLogo.SetActive(false);
			if (Application.platform == RuntimePlatform.Android)
				InterstitialAd.SendMessage("ShowBanner");
			WelcomeScreen.SetActive(true);
		
		}else{
			GameLogo.SetActive(false);
			if (Application.platform == RuntimePlatform.Android)
				InterstitialAd.SendMessage("ShowBanner");
			Disclaimer.SetActive(true);
		}

	}
	
	public virtual void LoadGarage (){
		

		// The target scene name is handed over in a static field before the Loading scene is
		// loaded.
		LoadLevel.LevelName = "Garage";
		SceneManager.LoadScene("Loading", LoadSceneMode.Single);


	}
	
}
