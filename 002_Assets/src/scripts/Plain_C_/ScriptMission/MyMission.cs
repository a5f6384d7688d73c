using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MyMission : MonoBehaviour
{

	//MISSION DETAILS

	//My Mission Detail
	public int myMissionIndex;
	public string MissionName;
	public int MissionReward;
	public UILabel PrizeLabel;
	public int EnemyCarIndex;
    public bool isAvailable;
    public bool isWon;

	//Animation For First Word
	public UISprite[] MySprites;
	public Color AvailableColor;
	public Color PlayedColor;

	//Current Mission Completed
	int CurrentMission;

	// Game Type
	public string GameType = "Race";

	//To Play Animation and SFX
	public GameObject ButtonEffect;

    // Mission Data
    public string MissionTitle;
    public string MissinDetails;
    public string RaceType;
    public UILabel TitleLabel;
    public UILabel DetailLabel;
    public UILabel RaceTypeLabel;
    public GameObject MissionMenu;

    //Data for Race
    public string RaceTitle;
    public string RaceDetail;

    //Move Car Details
    public bool CarDelivery;
    public int DeliveryIndex;
    public int DeliveryHealth;

    //Blue Print Stuff
    public bool RewardBluePrint;
    public string BPCarName;
    public string BPDisplayName;

    //To check if player already played the mission
    public bool AlreadyPlayed;

    //Mission Time
    public int MissionTime;
    public string MissionTimeLabel;

    //Continue Button
    public SendLevelName continueButton;
    public string LevelName;


    //<- For Cop / Smash Missions --->
    public bool isCopSmash;
    //<- For Enemy Car PR --->
    public int EnemyPR;
    public UILabel PRLabel;
    //<- For Mission Rewards --->
    //If Gold
    public bool isGold;
    public int GoldAmount;

    // Use this for initialization
    void OnEnable()
	{
        //On Gold Missions, Check if player already played by checking for missions names
        if (ObscuredPrefs.HasKey(MissionName) && ObscuredPrefs.GetString(MissionName) == "Win")
        {
            isWon = true;
            AlreadyPlayed = true;
            for (int i = 0; i < MySprites.Length; i++)
            {
                MySprites[i].color = PlayedColor;
            }
        }

        //Story Mode / Current Mission
        //If is not null
        if (ObscuredPrefs.HasKey("CurrentMission")) CurrentMission = ObscuredPrefs.GetInt("CurrentMission");
		else ObscuredPrefs.SetInt("CurrentMission", 0);

		//Check Mission State
		if (CurrentMission > myMissionIndex)
		{
            isWon = true;
            AlreadyPlayed = true;
            GetComponent<UIButton>().isEnabled = true;
			for (int i = 0; i < MySprites.Length; i++)
			{
				MySprites[i].color = PlayedColor;
			}
		}
		else if (CurrentMission == myMissionIndex)
		{
			GetComponent<BoxCollider>().enabled = true;
			for (int x = 0; x < MySprites.Length; x++)
			{
				MySprites[x].color = AvailableColor;
                // The current mission is drawn larger than the others.
                gameObject.transform.localScale = new Vector3(1.22f, 1.22f, 1.22f);
			}
			// MySprites needs at least three entries with a "LoaderRotate" clip. Sprite 2 starts
			// at the clip end with negative speed, so it turns backwards at half the rate of
			// sprite 1.
			MySprites[1].GetComponent<Animation>()["LoaderRotate"].speed = 0.4f;
			MySprites[2].GetComponent<Animation>()["LoaderRotate"].normalizedTime = 1;
			MySprites[2].GetComponent<Animation>()["LoaderRotate"].speed = -0.2f;
			MySprites[1].GetComponent<Animation>().Play("LoaderRotate");
			MySprites[2].GetComponent<Animation>().Play("LoaderRotate");
		}
        else GetComponent<BoxCollider>().enabled = false;
    }

    IEnumerator OnClick()
	{
        // Only if a car has been selected
        if (ObscuredPrefs.HasKey ("SelectedIndex")) {
			ButtonEffect.SetActive (true);
			yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
			//General Mission Data
			TitleLabel.text = MissionTitle;
			DetailLabel.text = MissinDetails;
            PRLabel.text = EnemyPR.ToString();
            RaceTypeLabel.text = "Race Type: " + RaceType;
			MissionMenu.SetActive (true);
			GameManager.GameType = GameType;

			//Save Mission Data
			GameManager.RaceTitle = RaceTitle;
			GameManager.RaceDetail = RaceDetail;
			GameManager.myBonus = MissionReward;
			GameManager.MissionIndex = myMissionIndex;
			GameManager.MissionName = MissionName;
			//Get Reward
            GameManager.RewardBluePrint = RewardBluePrint;
            GameManager.BPCarName = BPCarName;
            GameManager.BPDisplayName = BPDisplayName;
            GameManager.AlreadyPlayed = AlreadyPlayed;
            GameManager.MissionTime = MissionTime;
            GameManager.MissionTimeLabel = MissionTimeLabel;
		    continueButton.LevelName = LevelName;

            GameManager.EnemyPR = EnemyPR;
            GameManager.isGold = isGold;
            GameManager.GoldAmount = GoldAmount;

            // Clearing isSeries marks this as a story race.
            GameManager.isSeries = false;

            if (CarDelivery == false)
            {
                CarActivator.PlayerIndex = ObscuredPrefs.GetInt("SelectedIndex");
                CarActivator.EnemyIndex = EnemyCarIndex;
            } 
            else
            {
                // Delivery missions put the player in the delivery car and set no enemy index.
                CarActivator.PlayerIndex = DeliveryIndex;
                GameManager.DeliveryHealth = DeliveryHealth;
            }
        }
	}
}
