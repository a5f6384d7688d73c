/*
 * Drives one mission button in a series list. OnEnable scales the enemy rating and delivery health
 * by the stored prestige count and shows the lease count for cars not yet built. It then marks the
 * button completed, playable or locked by comparing this mission's index with the saved series
 * progress. OnClick either sends the player to lease the car or copies the mission's settings into
 * the static GameManager and CarActivator fields, then opens the details panel and passes the
 * level name to the continue button.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GetCarSeries : MonoBehaviour {
	public GameObject LockedSprite;
	public GameObject CompletedSprite;
	public int myMissionIndex;
	public string MissionName;
	public int MissionReward;
	public bool isWon;
	public bool AlreadyPlayed;

	private int CurrentMission;
	private int BaseEnemyPR;
	private int BaseDeliveryHealth;

	public int PlayerIndex;
	public int EnemyCarIndex;
	public bool CarDelivery;
	public int DeliveryIndex;
	public int DeliveryHealth;
	public bool RewardBluePrint;
	public string BPCarName;
	public string BPDisplayName;
	public int MissionTime;
	public string MissionTimeLabel;
	public int EnemyPR;
	public UILabel PRLabel;
	public UILabel GameCashLabel;
	public UILabel GoldLabel;
	public UILabel DetailLabel;
	public bool isGold;
	public int GoldAmount;
	public GameObject ButtonEffect;
	public string GameType = "Race";
	public string RaceTitle;
	public string RaceDetail;
	public GameObject DetailsBase;
	public string MissionDetails;
	public bool isSeries = true;
	public string LevelName;
	public SendLevelName continueButton;
	public int PrestigeCount;
	public string Prestige;

	public string CarName;
	public GameObject LeasePopup;
	public GameObject LeaseDetail;
	public UILabel LeaseToken;
	public GameObject CarsMain;
	public GameObject myMain;

	/// <summary>
	/// Caches the inspector values so each OnEnable scales from the same base instead of
	/// compounding. For example, a base EnemyPR of 10 with PrestigeCount 3 gives 13 on every
	/// enable.
	/// </summary>
	void Awake (){
		BaseEnemyPR = EnemyPR;
		BaseDeliveryHealth = DeliveryHealth;
	}

	public void OnEnable (){
		DetailsBase.SetActive(false);
		if(ObscuredPrefs.GetString(CarName + "Build") != "Built"){
			LeaseDetail.SetActive(true);
			int Lease = ObscuredPrefs.GetInt(CarName + "Lease");
			LeaseToken.text = Lease.ToString();
		}
		if(ObscuredPrefs.HasKey("Prestige")){
			Prestige = ObscuredPrefs.GetString("Prestige");
			PrestigeCount = ObscuredPrefs.GetInt("PrestigeCount");
			EnemyPR = BaseEnemyPR + PrestigeCount;
			if(CarDelivery){
				// Delivery health rises by two per prestige and is applied only while below 99. A
				// base of 80 with prestige 5 gives 90, while prestige 10 would give 100, so the
				// current value is kept instead.
				int DeliveryPoints = BaseDeliveryHealth + (2 * PrestigeCount);
				if(DeliveryPoints < 99)
					DeliveryHealth = DeliveryPoints;
			}
		}
		if(CarDelivery)
			MissionDetails = "Deliver the car with " + DeliveryHealth + "% Health";
		// The key includes the prestige suffix, the same name OnClick stores in
		// GameManager.MissionName and FinishLine marks as "Win". The progress check below still
		// runs afterward and can change the button state set here.
		if(ObscuredPrefs.HasKey(MissionName + Prestige) && ObscuredPrefs.GetString(MissionName + Prestige) == "Win"){
			isWon = true;
			AlreadyPlayed = true;
			CompletedSprite.SetActive(true);
			this.GetComponent<UIButton>().isEnabled = false;
			GetComponent<BoxCollider>().enabled = false;
		} 
		if(ObscuredPrefs.HasKey("CurrentSeriesMission" + Prestige)){
			CurrentMission = ObscuredPrefs.GetInt("CurrentSeriesMission" + Prestige);
		} else {
			// Missing progress is stored as 0, which makes the mission with index 0 the playable
			// one.
			ObscuredPrefs.SetInt("CurrentSeriesMission" + Prestige, 0);
			CurrentMission = 0;
		}
		// Missions below the saved progress are completed and the one equal to it is playable.
		// Later missions show the lock and have only their collider turned off.
		if(CurrentMission > myMissionIndex){
			isWon = true;
			AlreadyPlayed = true;
			this.GetComponent<UIButton>().isEnabled = false;
			CompletedSprite.SetActive(true);
			GetComponent<BoxCollider>().enabled = false;
		} else if (CurrentMission == myMissionIndex){
			GetComponent<BoxCollider>().enabled = true;
			this.GetComponent<UIButton>().isEnabled = true;
			CompletedSprite.SetActive(false);
			LockedSprite.SetActive(false);
		} else {
			GetComponent<BoxCollider>().enabled = false;
			CompletedSprite.SetActive(false);
			LockedSprite.SetActive(true);
		}
	}
	
	public IEnumerator OnClick () {
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
		// A car that is neither built nor leased opens the lease popup instead of the mission.
		if(ObscuredPrefs.GetString(CarName + "Build") != "Built" && ObscuredPrefs.GetInt(CarName + "Lease") == 0){
			LeasePopup.SetActive (true);
			LeasePopup.SendMessage("GetName", CarName);
			CarsMain.SetActive(true);
			myMain.SetActive(false);
		} else {
			GameManager.GameType = GameType;
			GameManager.RaceTitle = RaceTitle;
			GameManager.RaceDetail = RaceDetail;
			GameManager.myBonus = MissionReward;
			GameManager.MissionIndex = myMissionIndex;
			GameManager.MissionName = MissionName + Prestige;
			GameManager.RewardBluePrint = RewardBluePrint;
			GameManager.BPCarName = BPCarName;
			GameManager.BPDisplayName = BPDisplayName;
			GameManager.AlreadyPlayed = AlreadyPlayed;
			GameManager.MissionTime = MissionTime;
			GameManager.MissionTimeLabel = MissionTimeLabel;
			GameManager.EnemyPR = EnemyPR;
			GameManager.isGold = isGold;
			GameManager.GoldAmount = GoldAmount;
			GameManager.isSeries = isSeries;
			GoldLabel.text = GoldAmount.ToString();
			GameCashLabel.text = MissionReward.ToString();
			DetailLabel.text = MissionDetails;
			PRLabel.text = EnemyPR.ToString();
			// Delivery missions drive the delivered car, so DeliveryIndex replaces PlayerIndex and
			// no enemy index is set.
			if(!CarDelivery){
				CarActivator.PlayerIndex = PlayerIndex;
				CarActivator.EnemyIndex = EnemyCarIndex;
			} else {
				CarActivator.PlayerIndex = DeliveryIndex;
				GameManager.DeliveryHealth = DeliveryHealth;
			}
			DetailsBase.SetActive(true);
			continueButton.LevelName = LevelName;
		}
	}
}
