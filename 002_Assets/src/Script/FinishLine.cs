/*
 * Ends a race when a car enters this trigger. It decides win or loss from the game type held in
 * GameManager, copies the round's scores from ScoreManager into the result labels, freezes the
 * player car and camera, and opens the finish menu. Start reads the mode settings and starts
 * FindPlayers, which replaces the car references after four seconds. SaveScore relies on
 * OnTriggerEnter having filled TotalEarnings, DriftScore, GoldAmount and Win. It banks those
 * values into ObscuredPrefs, advances mission progress on a win, and then shows the reward screen
 * or returns through the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class FinishLine : MonoBehaviour {

	public GameObject PlayerCar;
	public GameObject EnemyCar;
	public GameObject MainCam;
	public bool Win;
	public bool lose;
	public GameObject FinishMenu;
	public UILabel FinishTitle;
	public GameObject TitleMain;
	public int myBonus;
	public int CopScore;
	public int DriftScore;
	public UILabel BonusLabel;
	public UILabel CopsLabel;
	public UILabel DriftLabel;
	public ScoreManager scoreManager;
	public int TotalEarnings;
	public UILabel TotalLabel;
	public UILabel ModsLabel;
	public GameObject Totalbase;
	public GameObject RewardScreen;
	public int MissionTime;
	public int CurrentMissionTime;
	public UILabel MissionTimeLabel;
	public RaceTimer TimerObj;
	public GameObject TargetTimerBase;
	public int PlayerHealth;
	public int TargetHealth;
	public GameObject CarHealthBase;
	public bool isGold;
	public int GoldAmount;
	public GameObject GoldBase;
	public UILabel GoldLabel;
	public bool AlreadyPlayed;
	public AudioClip WinClip;
	public AudioClip LoseClip;
	public AudioSource audioSource;
	public GameObject FullScreenAd;
	public string Prestige;

	public void Start (){
		StartCoroutine(FindPlayers ());
		isGold = GameManager.isGold;
		AlreadyPlayed = GameManager.AlreadyPlayed;
		if(GameManager.GameType == "TimeTrial"){
			MissionTime = GameManager.MissionTime;
			MissionTimeLabel.text = GameManager.MissionTimeLabel;
			TargetTimerBase.SetActive (true);
		}
		if(GameManager.GameType == "Delivery"){
			CarHealthBase.SetActive(true);
		}
		FullScreenAd = GameObject.Find ("Interstitial Ad");
		if(ObscuredPrefs.HasKey("Prestige"))
			Prestige = ObscuredPrefs.GetString("Prestige");
	}

	/// <summary>
	/// Unity runs this as a coroutine because it returns IEnumerator. An EnemyCar arriving first
	/// sets lose, so in any game type other than TimeTrial or Delivery the player then takes the
	/// failure branch. Delivery sets both flags from its own test, while TimeTrial only sets one of
	/// them to true.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "PlayerCar") {
			TimerObj.StopTimer();
			CurrentMissionTime = TimerObj.TimeMiliSec;
			if(GameManager.GameType == "TimeTrial"){
				// The comparison is strict, so a time equal to the target loses: with a target of
				// 5000, a time of 5000 sets lose.
				if(CurrentMissionTime < GameManager.MissionTime){
					Win = true;
				} else {
					lose = true;
				}
			}
			if (GameManager.GameType == "Delivery"){
				// The Damage value from DeliveryDamage is checked against the required
				// DeliveryHealth. A value below the target fails and an equal value succeeds, so
				// 70 against 75 fails.
				PlayerHealth = PlayerCar.GetComponent<DeliveryDamage>().Damage;
				TargetHealth = GameManager.DeliveryHealth;
				if(PlayerHealth < TargetHealth){
					lose = true;
					Win = false;
				} else {
					lose = false;
					Win = true;
				}
			}
			if(!lose){
				// Gold is shown only for gold missions not already won, which is the same
				// condition SaveScore checks before adding gold.
				if(isGold && !AlreadyPlayed){
					GoldAmount = scoreManager.GoldAmount;
					GoldLabel.text = GoldAmount.ToString();
				}
				audioSource.clip = WinClip;
				audioSource.Play();
				Win = true;
				myBonus = scoreManager.myBonus;
				BonusLabel.text = myBonus.ToString();
				CopScore = scoreManager.CopScore;
				CopsLabel.text = CopScore.ToString();
				DriftScore = scoreManager.DriftScore;
				DriftLabel.text = DriftScore.ToString();
				// Earnings are the bonus plus the cop score only. The drift score is shown
				// separately in ModsLabel, and SaveScore banks it as mod points.
				TotalEarnings = myBonus + CopScore;
				ModsLabel.text = DriftScore.ToString();
				TotalLabel.text = TotalEarnings.ToString();
				FinishTitle.text = "SUCCESS";
			} else {
				Win = false;
				audioSource.clip = LoseClip;
				audioSource.Play();
				// A failed run forfeits the mission bonus but still keeps the cop and drift
				// scores.
				myBonus = 0;
				BonusLabel.text = myBonus.ToString();
				CopScore = scoreManager.CopScore;
				CopsLabel.text = CopScore.ToString();
				DriftScore = scoreManager.DriftScore;
				DriftLabel.text = DriftScore.ToString();
				TotalEarnings = myBonus + CopScore;
				ModsLabel.text = DriftScore.ToString();
				TotalLabel.text = TotalEarnings.ToString();
				FinishTitle.text = "FAILED";
			}
			// Turning off control, reset logic, the camera script and the camera audio freezes the
			// scene behind the finish menu. PlayerCar must already be set, either in the inspector
			// or by FindPlayers.
			PlayerCar.GetComponent<RCC_CarControllerV3>().canControl = false;
			PlayerCar.GetComponent<CarResetAndWrongWay>().enabled = false; 
			MainCam.GetComponent<RCC_Camera>().enabled = false;
			MainCam.GetComponent<AudioSource>().mute = true;
			FinishMenu.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			TitleMain.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			// On Android this sends a message to the object Start found as "Interstitial Ad". Once
			// the AdCount key exists, four finishes send ShowBanner as the count climbs from 0 to
			// 4. The fifth finish sees a count above 3, sends ShowUnityBanner and resets the count
			// to 0.
			if(Application.platform == RuntimePlatform.Android){
				if (ObscuredPrefs.HasKey("AdCount")){
					if(ObscuredPrefs.GetInt("AdCount") > 3){
						FullScreenAd.SendMessage("ShowUnityBanner");
						ObscuredPrefs.SetInt("AdCount", 0);
					} else {
						FullScreenAd.SendMessage("ShowBanner");
						int Adcount = ObscuredPrefs.GetInt("AdCount");
						ObscuredPrefs.SetInt("AdCount", Adcount + 1);
					}
				}else {
					FullScreenAd.SendMessage("ShowBanner");
					ObscuredPrefs.SetInt("AdCount", 0);
				}
			}
			GoldBase.SetActive(true);
			Totalbase.SetActive(true);
		} else if (other.gameObject.tag == "EnemyCar"){
			lose = true;
			EnemyCar.GetComponent<RCC_CarControllerV3>().canControl = false;
		}
	}

	/// <summary>
	/// After four seconds this replaces the car references with the objects tagged Player and
	/// Enemy. A trigger that fires before then uses whatever the fields already held.
	/// </summary>
	public IEnumerator FindPlayers (){
		yield return new WaitForSeconds(4);
		PlayerCar = GameObject.FindWithTag("Player");
		EnemyCar = GameObject.FindWithTag("Enemy");
	}

	/// <summary>
	/// This banks the values OnTriggerEnter stored, so it must run after the finish trigger. Each
	/// call adds the earnings again.
	/// </summary>
	public void SaveScore(){
		int Money = ObscuredPrefs.GetInt("Money");
		Money += TotalEarnings;
		ObscuredPrefs.SetInt("Money", Money);
		int modPoints = ObscuredPrefs.GetInt("ModPoints");
		modPoints += DriftScore;
		ObscuredPrefs.SetInt("ModPoints", modPoints);
		if(isGold && !AlreadyPlayed){
			int GoldCoin = ObscuredPrefs.GetInt("Gold");
			GoldCoin += GoldAmount; 
			ObscuredPrefs.SetInt("Gold", GoldCoin);
		}
		if(Win){
			if(GameManager.GameType == "Mission" || GameManager.GameType == "TimeTrial" || GameManager.GameType == "Delivery" || GameManager.GameType == "Multiplayer"){
				int CurrentMission = 0;
				if(GameManager.isSeries){
					CurrentMission = ObscuredPrefs.GetInt("CurrentSeriesMission" + Prestige);
					// Progress advances only when this mission is the furthest reached. For
					// example, a stored 3 with MissionIndex 3 becomes 4 and records the win, while
					// replaying mission 1 leaves 4 unchanged. The key carries the Prestige suffix,
					// matching the keys GetCarSeries reads.
					if(CurrentMission <= GameManager.MissionIndex){
						CurrentMission++;
						ObscuredPrefs.SetInt("CurrentSeriesMission" + Prestige, CurrentMission);
						ObscuredPrefs.SetString(GameManager.MissionName, "Win");
					}
					GameManager.FromSeries = true;
					GameManager.FromStory = false;
					GameManager.FromMultiplayer = false;
				}
				else if(GameManager.GameType == "Multiplayer"){
					GameManager.FromMultiplayer = true;
					GameManager.FromSeries = false;
					GameManager.FromStory = false;
				}
				else {
					CurrentMission = ObscuredPrefs.GetInt("CurrentMission");
					if(CurrentMission <= GameManager.MissionIndex){
						CurrentMission++;
						ObscuredPrefs.SetInt("CurrentMission", CurrentMission);
						ObscuredPrefs.SetString(GameManager.MissionName, "Win");
					}
					GameManager.FromStory = true;
				}
			}
			if(GameManager.GameType == "Welcome"){
				ObscuredPrefs.SetString("Welcome", "Done");
			}
			RewardScreen.SetActive(true);
			FinishMenu.SetActive(false);
		} else {
			// A failed Welcome race reloads the current level through the Loading scene. Any other
			// failure sets the origin flags and returns to the Garage.
			if(GameManager.GameType == "Welcome"){
				LoadLevel.LevelName = Application.loadedLevelName;
				SceneManager.LoadScene("Loading", LoadSceneMode.Single);
			} else {
				// isSeries is checked first, so a series mission takes the series path even when
				// its type is Multiplayer.
				if(GameManager.isSeries){
					GameManager.FromSeries = true;
					GameManager.FromStory = false;
					GameManager.FromMultiplayer = false;
				}
				else if(GameManager.GameType == "Multiplayer"){
					GameManager.FromMultiplayer = true;
					GameManager.FromSeries = false;
					GameManager.FromStory = false;
				}
				else {
					GameManager.FromSeries = false;
					GameManager.FromStory = true;
					GameManager.FromMultiplayer = false;
				}
				LoadLevel.LevelName = "Garage";
				SceneManager.LoadScene("Loading", LoadSceneMode.Single);
			}
		}
	}
}
