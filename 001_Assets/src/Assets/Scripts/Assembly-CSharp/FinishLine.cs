/*
 * Decides and shows the race result at the finish trigger. The first car to enter sets RaceResult:
 * an enemy marks a loss. The player's car brakes, the race UI hides and, unless a loss was
 * recorded, the race counts as won, with labels filled from ScoreManager. Coroutines mute the
 * engine, play the result clip and open the finish menu with an Android ad. SaveScore banks money,
 * mod points and gold, and advances mission progress on a win.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;


public class FinishLine : MonoBehaviour {

	public GameObject FinishCam;
	public GameObject Player;
	public MeterScript myMeter;
	public EnemyMeterScript EnemyMeter;
	public float MeterSpeed;
	public bool win;
	public AudioClip WinClip;
	public AudioClip LoseClip;
	public bool camTrigger;
	public GameObject CamPivot;
	public GameObject[] UIContents;
	public int myPos;
	public UISprite EnemyFill;
	public UISprite PlayerFill;
	public int myBonus;
	public int CopScore;
	public int DriftScore;
	
	public UILabel BonusLabel;
	public UILabel CopsLabel;
	public UILabel DriftLabel;
	public UILabel TotalLabel;
	public UILabel ModsLabel;
	
	public int TotalEarnings;
	public UILabel FinishTitle;
	public ScoreManager scoreManager;
	public GameObject FinishMenu;

	public GameObject RewardScreen;
	public GameObject TitleMain;
	public GameObject Totalbase;
	public bool isGold;
	public int GoldAmount;
	public GameObject GoldBase;
	public UILabel GoldLabel;
	public bool AlreadyPlayed;
	public GameObject FullScreenAd;
	public string RaceResult = "NoResult";
	public GameObject NosEffect;
	public GameObject mainCam;
	public string Prestige;


	void Start(){
		Player = GameObject.FindWithTag ("Player");
		CamPivot = GameObject.FindWithTag ("CamPivot");
		isGold = GameManager.isGold;
		AlreadyPlayed = GameManager.AlreadyPlayed;
		FullScreenAd = GameObject.Find ("Interstitial Ad");
		
		// Prestige suffixes the series progress key in SaveScore.
		if(ObscuredPrefs.HasKey("Prestige")){
				Prestige =ObscuredPrefs.GetString("Prestige");
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.GetComponent<Collider>().tag == "PlayerCar"){
			FinishCam.SetActive(true);
			NosEffect.SetActive(false);
			
			Debug.Log(	"Triggered");
			
			Camera.main.GetComponent<AudioListener>().enabled = false;
			if(!camTrigger){
				
				// StopCar brakes the car but leaves move set, so it coasts to a halt past the
				// line.
				Player.GetComponent<FF_DragCarController>().StopCar();
				
				myMeter.isAccel = false;
				myMeter.RaceEnded=true;
				myMeter.isTriggered = false;
				myMeter.MeterSpeed=MeterSpeed;
				
				EnemyMeter.RaceEnded=true;
				EnemyMeter.MeterSpeed=MeterSpeed;
				
				for(int i=0;i<UIContents.Length;i++){
					if(UIContents[i].activeSelf){
						UIContents[i].SetActive(false);
					}
				}
				StartCoroutine(HideMeter());
				GetComponent<AudioSource>().Play();
		mainCam.GetComponent<Camera>().enabled = false;
				// RaceResult is still NoResult only if no enemy car entered first, so the player
				// wins.
				if(RaceResult == "NoResult"){
					
					win = true;
					RaceResult = "Win";
					
					
					// Gold is shown only for a gold race not played before.
					if(isGold && !AlreadyPlayed){
						GoldAmount = scoreManager.GoldAmount;
						GoldLabel.text = GoldAmount.ToString();
						}
					
					myBonus = scoreManager.myBonus;
					BonusLabel.text = myBonus.ToString();
					
					CopScore = scoreManager.CopScore;
					CopsLabel.text = CopScore.ToString();
					
					DriftScore = scoreManager.DriftScore;
					DriftLabel.text = DriftScore.ToString();
					
					
					// Drift score stays out of the money total; it is shown in ModsLabel and
					// banked as mod points. Example: bonus 500 and cop score 200 give 700.
					TotalEarnings =  myBonus+CopScore;
					ModsLabel.text =DriftScore.ToString();
					TotalLabel.text = TotalEarnings.ToString();
					FinishTitle.text = "SUCCESS";
					
					
				}else if (RaceResult == "Lose"){
					GetComponent<AudioSource>().clip = LoseClip;
					win = false;
					
					
					// A loss forfeits the bonus, so cop score 200 gives a total of 200.
					myBonus = 0;
					BonusLabel.text = myBonus.ToString();
					
					CopScore = scoreManager.CopScore;
					CopsLabel.text = CopScore.ToString();
					
					DriftScore = scoreManager.DriftScore;
					DriftLabel.text = DriftScore.ToString();
					
					
					TotalEarnings =  myBonus+CopScore;
					ModsLabel.text =DriftScore.ToString();
					TotalLabel.text = TotalEarnings.ToString();
					FinishTitle.text = "FAILED";
					
				}
				StartCoroutine(WinSound());
				CamPivot.GetComponent<Animation>().Stop();
				
				StartCoroutine(FinalScreen());
			}
			
		}else if (other.GetComponent<Collider>().tag == "EnemyCar" && !camTrigger){
			// The FF_DragAIController sits on the root of the enemy's hierarchy, not on the
			// collider's object.
			other.gameObject.transform.root.GetComponent<FF_DragAIController>().StopCar();
			if(RaceResult == "NoResult"){
				win = false;
				RaceResult = "Lose";
			}
				
		}
	}

	/// <summary>
	/// After 1.5 seconds this sets the result clip on the shared source and replays it.
	/// </summary>
	IEnumerator WinSound(){
		yield return new WaitForSeconds(1.5f);
		if (win) {
			GetComponent<AudioSource>().clip = WinClip;
			GetComponent<AudioSource>().Play();
		}else{
			GetComponent<AudioSource>().clip = LoseClip;
			GetComponent<AudioSource>().Play();
		}
	}
	
	IEnumerator HideMeter(){
		yield return new WaitForSeconds(1);
		// The engine source is looked up by tag here, 1 second after the finish, so it must exist
		// then.
		GameObject EngineAudio = GameObject.FindWithTag("EngineAudio");
		EngineAudio.GetComponent<AudioSource>().mute=true;

	}
	
	public void GetPos(int pos){
		myPos = pos;
		
	}
	
	IEnumerator FinalScreen(){
		
		FinishMenu.SetActive(true);
	mainCam.GetComponent<AudioSource>().mute=true;
		TitleMain.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		
	if(Application.platform == RuntimePlatform.Android){

				   // Tracing AdCount: a missing key shows ShowBanner and stores 0, and counts 0 to
				   // 2 show ShowBanner and count up. At 3 it shows ShowUnityBanner and resets, so
				   // after the first finish every fourth one uses ShowUnityBanner.
				   if(ObscuredPrefs.HasKey("AdCount")){
                     if (ObscuredPrefs.GetInt ("AdCount") > 2) {
	        		 FullScreenAd.GetComponent<AdManager> ().ShowUnityBanner ();
                         ObscuredPrefs.SetInt("AdCount",0);
                     }else {
		        		FullScreenAd.GetComponent<AdManager> ().ShowBanner ();
                         int currentcount = ObscuredPrefs.GetInt("AdCount");
                         ObscuredPrefs.SetInt("AdCount",(currentcount + 1));
                     }
                 }else{
		        		FullScreenAd.GetComponent<AdManager> ().ShowBanner ();
                     ObscuredPrefs.SetInt("AdCount",0);
                 }
	  }
		Totalbase.SetActive(true);
		
	}
	
	public void SaveScore(){
		// Money and ModPoints grow on every result, win or lose.
		int currentMoney = ObscuredPrefs.GetInt("Money");
		currentMoney+=TotalEarnings;
		ObscuredPrefs.SetInt("Money",currentMoney);
		
		int currentPoints = ObscuredPrefs.GetInt("ModPoints");
		currentPoints+=DriftScore;
		ObscuredPrefs.SetInt("ModPoints",currentPoints);
		
		
		if(isGold && !AlreadyPlayed){
			int currentGold = ObscuredPrefs.GetInt("Gold");
			currentGold+=GoldAmount;
			ObscuredPrefs.SetInt("Gold",currentGold);
			}
		
		if(win){
			
			if(GameManager.isSeries){
				int currenMission = ObscuredPrefs.GetInt("CurrentSeriesMission" + Prestige);
				// Progress advances only when the stored index is at most MissionIndex, so
				// replaying an earlier mission leaves it. Example: stored 5 with MissionIndex 3
				// stays 5; with MissionIndex 5 it becomes 6.
				if(currenMission <=GameManager.MissionIndex){
				currenMission +=1;
				ObscuredPrefs.SetInt("CurrentSeriesMission"+Prestige,currenMission);
				ObscuredPrefs.SetString (GameManager.MissionName,"Win");
				}
				GameManager.FromSeries = true;
				GameManager.FromStory = false;
			}else{
				int currenMission = ObscuredPrefs.GetInt("CurrentMission");
				if(currenMission <=GameManager.MissionIndex){
				currenMission +=1;
				ObscuredPrefs.SetInt("CurrentMission",currenMission);
				ObscuredPrefs.SetString (GameManager.MissionName,"Win");
				}
				GameManager.FromSeries = false;
				GameManager.FromStory = true;
			}
			
			
			RewardScreen.SetActive(true);
			FinishMenu.SetActive(false);
		}else{
			// FromSeries and FromStory are set opposite to each other by race mode, on a loss as
			// on a win.
			if(GameManager.isSeries){
				GameManager.FromSeries = true;
				GameManager.FromStory = false;
			}else{
				GameManager.FromSeries = false;
				GameManager.FromStory = true;
			}
			
			// A loss skips the reward screen and loads the Loading scene with LoadLevel.LevelName
			// set to Garage.
			LoadLevel.LevelName = "Garage";
			SceneManager.LoadScene("Loading");
			
			
		}
		
	}
	 
}
