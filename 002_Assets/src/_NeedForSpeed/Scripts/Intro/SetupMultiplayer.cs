/*
 * Drives the multiplayer menu. It checks connectivity, asks for a profile on first use, then
 * either joins a lobby or hosts a server, each time drawing an opponent at random from the
 * serialized arrays after a random wait. Coroutines are started by string name so the back
 * handlers can stop LoadEnemyData, LoadServerEnemy and StartCountDown with StopCoroutine, and
 * isSearching is checked again after each wait. Both paths end in StartCountDown, which copies the
 * chosen values into static GameManager, CarActivator and LoadLevel fields before loading the
 * Loading scene.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class SetupMultiplayer : MonoBehaviour
{
	public GameObject ConnectingObj;
	public GameObject Prompt;
	public GameObject ProfileSetup;
	public GameObject FullScreenAd;
	public GameObject MultiplayerMenu;
	public string url = "http://google.com";
	public UILabel Username;
	public UILabel EmailID;
	public UILabel ConnectingLabel;
	public string[] CarNames;
	public string[] CarDisplayNames;
	public string[] CarSpriteNames;
	public int SelectedIndex;
	public UISprite SelectedCar;
	public int CarPR;
	public UILabel PRLabel;
	public string ProfileName;
	public UILabel ProfileLabel;
	public UILabel DisplayNameLabel;
	
	public GameObject CreateButton;
	public GameObject FindButton;
	public UILabel TitleLabel;
	
	public GameObject CreateMain;
	public GameObject SearchMainObj;
	
	public UILabel CarNameLabel;
	public int EnemyPR;
	public UILabel EnemyPRLabel;
	public int[] EnemyStockPR;
	public int[] EnemyLeastPR;
	public string[] EnemyNames;
	public UILabel EnemyNameLabel;
	public int SelectedEnemy;
	public UISprite EnemyCarSprite;
	public GameObject EnemyMain;
	
	public UILabel ServerLabel;
	
	public bool isSearching;
	public UILabel CountLabel;
	int totalCount = 15;
	public GameObject SearchPlayer;
	
	public GameObject StartsIn;
	public GameObject StartButton;
	public UILabel ServerName;
	
	public GameObject NightSelected;
	public bool isNight = true;
	public GameObject DaySelected;
	
	public CheckConnection connectionCheck;
	public BackButton backButton;
	
	public GameObject CreateFailed;
	public GameObject EnemyDeatilsFailed;
	public GameObject SearchFailed;
	
	public string GameType = "Multiplayer";
	public int myBonus;
	public string RaceTitle;
	public string RaceDetail;
	public string LevelName;
	public bool isSeries;
	
	/// <summary>
	/// If the connection check already reports connected, the profile loads at once; otherwise the
	/// connecting panel shows and a web request is made after a random delay.
	/// </summary>
	public virtual void OnEnable(){
		if(!connectionCheck.isConnected){
			ConnectingObj.SetActive(true);
			StartCoroutine(StartDelay());
		}
		else{
			StartCoroutine(LoadProfile());
		}
		
		FullScreenAd = GameObject.Find("Interstitial Ad");
	}
	public virtual IEnumerator StartDelay(){
		yield return new WaitForSeconds(Random.Range(3, 10));
		StartCoroutine(CheckConnectionStart());
	}
	public virtual IEnumerator CheckConnectionStart()
    {
        WWW www = new WWW(url);
        // Yielding on the WWW resumes only when the request finishes; any downloaded bytes count
        // as online, and zero bytes show the offline prompt.
        yield return www;
        if (www.isDone && www.bytesDownloaded > 0)
        {
            Debug.Log("Connected");
			StartCoroutine(LoadProfile());
        }
		if (www.isDone && www.bytesDownloaded == 0)
        {
			ShowPrompt();
        }
    }
    public virtual void ShowPrompt(){
		ConnectingObj.SetActive(false);
		Prompt.SetActive(true);
	}
	public virtual IEnumerator LoadProfile(){
		// A missing Username key means there is no profile yet, so the setup form shows;
		// SaveProfile later writes the key and calls this again, which then takes the fetch
		// branch.
		if(!ObscuredPrefs.HasKey("Username")){
			ConnectingObj.SetActive(false);
			ProfileSetup.SetActive(true);
		}
		else{
			ConnectingObj.SetActive(true);
			ConnectingLabel.text = "Fetching Online Profile...";
			yield return new WaitForSeconds(Random.Range(3, 7));
			ConnectingObj.SetActive(false);
			LoadMenu();
		}
	}
	public virtual void SaveProfile(){
		// Placeholder texts count as empty. Username is checked first, so the email field is only
		// validated once a username is given, and both are stored only when both pass.
		if(Username.text == "Tap here to Type" || Username.text == string.Empty || Username.text == "Please Enter Username"){
			Username.text = "Please Enter Username";
		}
		else if(EmailID.text == "Tap here to Type" || EmailID.text == string.Empty || EmailID.text == "Please Enter Email ID"){
			EmailID.text = "Please Enter Email ID";
		}
		else{
			ObscuredPrefs.SetString("Username", Username.text);
			ObscuredPrefs.SetString("EmailID", EmailID.text);
			ProfileSetup.SetActive(false);
			StartCoroutine(LoadProfile());
		}
	}
	public virtual void LoadMenu(){
		// Without a saved SelectedIndex the car and profile labels keep their scene values.
		// SelectedIndex must be a valid index into CarSpriteNames, CarNames and CarDisplayNames;
		// the car's rating is stored under the car name followed by CarPR.
		if(ObscuredPrefs.HasKey("SelectedIndex")){
			SelectedIndex = ObscuredPrefs.GetInt("SelectedIndex");
			SelectedCar.spriteName = CarSpriteNames[SelectedIndex];
			CarPR = ObscuredPrefs.GetInt(CarNames[SelectedIndex] + "CarPR");
			PRLabel.text = CarPR.ToString();
			ProfileName = ObscuredPrefs.GetString("Username");
			ProfileLabel.text = ProfileName;
			DisplayNameLabel.text = CarDisplayNames[SelectedIndex];
		}
		SearchFailed.SetActive(false);
		MultiplayerMenu.SetActive(true);
	}
	
	public virtual void CreateMenu(){
		CreateButton.SetActive(false);
		FindButton.SetActive(false);
		TitleLabel.text = "CREATE CUSTOM GAME";
		CreateMain.SetActive(true);
		StartsIn.SetActive(false);
		CountLabel.gameObject.SetActive(false);
		backButton.state = myState.atCreateCustom;
	}
	public virtual void BackToMain(){
		CreateButton.SetActive(true);
		FindButton.SetActive(true);
		TitleLabel.text = "CREATE OR FIND MATCH";
		CreateMain.SetActive(false);
		CountLabel.gameObject.SetActive(false);
		CreateFailed.SetActive(false);
	}
	public virtual IEnumerator SearchMain(){
		if(connectionCheck.isConnected){
			CreateButton.SetActive(false);
			FindButton.SetActive(false);
			TitleLabel.text = "FIND LOBBIES";
			backButton.state = myState.atFindLobbies;
			SearchMainObj.SetActive(true);
			StartCoroutine("LoadEnemyData");
		}
		else{
			SearchFailed.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			SearchFailed.SetActive(false);
		}
	}
	
	public virtual void BackFromSearchServer(){
		// Differs from BackFromSearch only in closing the host-side SearchPlayer panel instead of
		// the lobby search panel.
		isSearching = false;
		StopCoroutine("LoadEnemyData");
		StopCoroutine("LoadServerEnemy");
		StopCoroutine("StartCountDown");
		CreateButton.SetActive(true);
		FindButton.SetActive(true);
		TitleLabel.text = "CREATE OR FIND MATCH";
		SearchPlayer.SetActive(false);
	}
	public virtual void BackFromSearch(){
		isSearching = false;
		StopCoroutine("LoadEnemyData");
		StopCoroutine("LoadServerEnemy");
		StopCoroutine("StartCountDown");
		CreateButton.SetActive(true);
		FindButton.SetActive(true);
		TitleLabel.text = "CREATE OR FIND MATCH";
		SearchMainObj.SetActive(false);
	}
	
	public virtual IEnumerator LoadEnemyData(){
		// SelectedEnemy is 0 to 8, so EnemyStockPR, EnemyLeastPR, CarDisplayNames and
		// CarSpriteNames need at least nine entries. EnemyPR runs from the stock value up to one
		// below the least value; for example, 300 and 350 give 300 to 349.
		SelectedEnemy = Random.Range(0, 9);
		EnemyPR = Random.Range(EnemyStockPR[SelectedEnemy], EnemyLeastPR[SelectedEnemy]);
		EnemyPRLabel.text = EnemyPR.ToString();
		int nameIndex = Random.Range(0, EnemyNames.Length);
		EnemyNameLabel.text = EnemyNames[nameIndex];
		ServerLabel.text = EnemyNames[nameIndex];
		CarNameLabel.text = CarDisplayNames[SelectedEnemy];
		EnemyCarSprite.spriteName = CarSpriteNames[SelectedEnemy];
		isSearching = true;
		yield return new WaitForSeconds(Random.Range(3, 13));
		// If a back handler cleared isSearching during the 3 to 12 second wait, nothing further
		// happens.
		if(isSearching){
			SearchMainObj.SetActive(false);
			TitleLabel.text = "LOBBY JOINED";
			backButton.state = myState.atLobbyJoined;
			EnemyMain.SetActive(true);
			ShowAds();
			totalCount = 15;
			yield return new WaitForSeconds(2);
			if(connectionCheck.isConnected){
				StartCoroutine("StartCountDown");
				int LvlName = Random.Range(0, 10);
				// The five even values out of 0 to 9 choose the night track, so each track is
				// picked half the time; this overrides any earlier NightTrack or DayTrack choice.
				if(LvlName == 0 || LvlName == 2 || LvlName == 4 || LvlName == 6 || LvlName == 8){
					LevelName = "NightTrack";
				}
				else{
					LevelName = "DayTrack";
				}
			}
			else{
				EnemyDeatilsFailed.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Each call shows the count, waits one second, decrements, hides the label and restarts itself
	/// by name until the count reaches zero. Starting from 15, the scene loads after about 15
	/// seconds and the label blinks once per second.
	/// </summary>
	public virtual IEnumerator StartCountDown(){
		CountLabel.text = totalCount.ToString();
		StartButton.SetActive(false);
		StartsIn.SetActive(true);
		CountLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		if(totalCount > 0) totalCount--;
		CountLabel.text = totalCount.ToString();
		CountLabel.gameObject.SetActive(false);
		if(totalCount != 0) StartCoroutine("StartCountDown");
		else{
            // At zero the connection is checked again, and being offline shows the failure panel
            // instead of starting the race.
            if(!connectionCheck.isConnected) EnemyDeatilsFailed.SetActive(true);
            else{
                // Race settings pass to the next scene through static fields, with gold always on
                // and fixed at 2.
                GameManager.GameType = GameType;
                GameManager.RaceTitle = RaceTitle;
                GameManager.RaceDetail = RaceDetail;
                GameManager.myBonus = myBonus;
                GameManager.EnemyPR = EnemyPR;
                GameManager.isGold = true;
                GameManager.GoldAmount = 2;
                GameManager.isSeries = isSeries;
                CarActivator.PlayerIndex = SelectedIndex;
                CarActivator.EnemyIndex = SelectedEnemy;
                LoadLevel.LevelName = LevelName;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
            }
        }
	}
	
	public virtual void BackFromEnemyDetails(){
		isSearching = false;
		EnemyDeatilsFailed.SetActive(false);
		StopCoroutine("LoadEnemyData");
		StopCoroutine("LoadServerEnemy");
		StopCoroutine("StartCountDown");
		CreateButton.SetActive(true);
		FindButton.SetActive(true);
		TitleLabel.text = "CREATE OR FIND MATCH";
		SearchMainObj.SetActive(false);
		EnemyMain.SetActive(false);
	}
	public virtual void ShowAds(){
		// Alternates between the two ad messages using the MultiplayerAds key: absent or 0 sends
		// ShowBanner and stores 1, while 1 sends ShowUnityBanner and stores 0. Any other stored
		// value sends nothing.
		if(PlayerPrefs.HasKey("MultiplayerAds")){
			if(PlayerPrefs.GetInt("MultiplayerAds") == 0){
				FullScreenAd.SendMessage("ShowBanner");
				PlayerPrefs.SetInt("MultiplayerAds", 1);
			}
			else if(PlayerPrefs.GetInt("MultiplayerAds") == 1){
				FullScreenAd.SendMessage("ShowUnityBanner");
				PlayerPrefs.SetInt("MultiplayerAds", 0);
			}
		}
		else{
			FullScreenAd.SendMessage("ShowBanner");
			PlayerPrefs.SetInt("MultiplayerAds", 1);
		}
	}
	public virtual IEnumerator LoadServer(){
		// Uses the same placeholder check as the profile form; only a real server name and a live
		// connection open the player search.
		if(ServerName.text == "Tap here to Type" || ServerName.text == string.Empty || ServerName.text == "Please Enter Server Name"){
			ServerName.text = "Please Enter Server Name";
		}
		else if(connectionCheck.isConnected){
			TitleLabel.text = "SERVER CREATED";
			CreateMain.SetActive(false);
			SearchPlayer.SetActive(true);
			StartCoroutine("LoadServerEnemy");
			backButton.state = myState.atServerCreated;
		}
		else{
			CreateFailed.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			CreateFailed.SetActive(false);
		}
	}
	/// <summary>
	/// Sets the track for a hosted server; the lobby-joining path picks LevelName at random
	/// instead.
	/// </summary>
	public virtual void NightTrack(){
		NightSelected.SetActive(true);
		DaySelected.SetActive(false);
		isNight = true;
		LevelName = "NightTrack";
	}
	public virtual void DayTrack(){
		NightSelected.SetActive(false);
		DaySelected.SetActive(true);
		isNight = false;
		LevelName = "DayTrack";
	}
	public virtual IEnumerator LoadServerEnemy(){
		SelectedEnemy = Random.Range(0, 9);
		EnemyPR = Random.Range(EnemyStockPR[SelectedEnemy], EnemyLeastPR[SelectedEnemy]);
		EnemyPRLabel.text = EnemyPR.ToString();
		int nameIndex = Random.Range(0, EnemyNames.Length);
		EnemyNameLabel.text = EnemyNames[nameIndex];
		// When hosting, the server label shows the player's own username, while the opponent's
		// details are drawn the same way as in LoadEnemyData.
		ServerLabel.text = ObscuredPrefs.GetString("Username");
		CarNameLabel.text = CarDisplayNames[SelectedEnemy];
		EnemyCarSprite.spriteName = CarSpriteNames[SelectedEnemy];	
		isSearching = true;
		yield return new WaitForSeconds(Random.Range(5, 24));
		if(isSearching){
			SearchPlayer.SetActive(false);
			TitleLabel.text = "PLAYER JOINED";
			backButton.state = myState.atPlayerJoined;
			EnemyMain.SetActive(true);
			ShowAds();
			totalCount = 15;
			yield return new WaitForSeconds(2);
			// Unlike a joined lobby, the host's countdown begins only from StartButtonClicked.
			StartButton.SetActive(true);
		}
	}
	public virtual IEnumerator StartButtonClicked(){
		// When offline, the failure panel flashes for 1.5 seconds and the start button stays
		// shown.
		if(connectionCheck.isConnected){
			StartCoroutine("StartCountDown");
		}
		else{
			EnemyDeatilsFailed.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			EnemyDeatilsFailed.SetActive(false);
		}
	}

}
