/*
 * Hands out a post-mission reward when the card is flipped. CardFlipped plays the button effect,
 * hides the card and starts ShowReward. ShowReward either grants a random standard reward or adds
 * a blueprint for the car named in GameManager, then shows the continue button after 1.5 seconds.
 * Start runs first and clears the blueprint reward when the mission was already played.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MissionReward : MonoBehaviour
{
    public bool isBP;
    public string CarName;
    public GameObject[] Rewards;
    public GameObject FlipCard;
    public UILabel BPCarName;

    private int ModPoints;
    private int myTokens;

    public GameObject ContinueButton;
    public GameObject ButtonEffect;

    public bool AlreadyRewarded;

    public UILabel BPAmount_Label;

    void Start() //Changed to check for tokens assigned after win is check on other missions.
    {
        AlreadyRewarded = GameManager.AlreadyPlayed;
        if (AlreadyRewarded) isBP = false;
        else isBP = GameManager.RewardBluePrint;
    }

    public IEnumerator ShowReward()
    {
        //-------------------
        // Standard Rewards
        //-------------------
        if (isBP == false)
        {
            // Integer Random.Range excludes 14, giving 0 to 13. Values 0 to 7 (8 of 14) pay 2500
            // ModPoints, and 8 to 13 (6 of 14) pay 3 tokens.
            int RewardSelection = Random.Range(0, 14);

            //Give ModPoints
            if (RewardSelection <= 7)
            {
                // All three reward objects are turned off before the chosen one is turned on, so
                // only one shows.
                Rewards[0].SetActive(false);
                Rewards[1].SetActive(false);
                Rewards[2].SetActive(false);
                Rewards[0].SetActive(true);

                ModPoints = ObscuredPrefs.GetInt("ModPoints");
                ModPoints += 2500;
                ObscuredPrefs.SetInt("ModPoints", ModPoints);

            }
            //Give Tokens
            else if (RewardSelection > 7 && RewardSelection <= 14)
            {
                Rewards[0].SetActive(false);
                Rewards[1].SetActive(false);
                Rewards[2].SetActive(false);
                Rewards[1].SetActive(true);

                myTokens = ObscuredPrefs.GetInt("Token");
                myTokens += 3;
                ObscuredPrefs.SetInt("Token", myTokens);
            }
        }
        //-------------------
        // Blue Print Reward
        //-------------------
        else if (isBP == true && AlreadyRewarded == false)
        {
            CarName = GameManager.BPCarName;
            int TotalBluePrints;
            //get total blueprints required for current car
            if (CarName == "BRZ") TotalBluePrints = 3;
            else TotalBluePrints = ObscuredPrefs.GetInt(CarName + "TotalBluePrints");

            //get current blueprints already collected
            int BluePrintsFound = ObscuredPrefs.GetInt(CarName + "BluePrints");

            //add 1 blueprint of current car to player prefs
            //and turn off other objects before display the blueprint
            //Check if this car blue print already 100%
            if (BluePrintsFound < TotalBluePrints)
            {
                Rewards[0].SetActive(false);
                Rewards[1].SetActive(false);
                Rewards[2].SetActive(false);
                Rewards[2].SetActive(true);

                //Add 3 Blue Prints if welcome Mission
                if (GameManager.GameType == "Welcome")
                {
                    // The welcome mission sets the count straight to 3 (for example, 0 found
                    // becomes 3), which equals the fixed BRZ total.
                    BluePrintsFound = 3;
                    BPAmount_Label.text = "x 3";
                }
                else
                {
                    int BPLeft = TotalBluePrints - BluePrintsFound;
                    // Outside the welcome mission one blueprint is added either way. The amount
                    // label is only written when more than one was missing.
                    if (BPLeft > 1)
                    {
                        int rand = 1;
                        BluePrintsFound += rand;
                        BPAmount_Label.text = "x " + rand;
                    }
                    else
                    {
                        BluePrintsFound++;
                    }
                }

                ObscuredPrefs.SetInt(CarName + "BluePrints", BluePrintsFound);
                BPCarName.text = GameManager.BPDisplayName;
            }
            else
            {
                // A car whose blueprints are all collected gets no blueprint. isBP is cleared and
                // ShowReward is sent to this object again, so the standard-reward branch is taken.
                isBP = false;
                gameObject.SendMessage("ShowReward");
            }
        }
        yield return new WaitForSeconds(1.5f);
        ContinueButton.SetActive(true);

    }

    public IEnumerator CardFlipped()
    {
        ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
        FlipCard.SetActive(false);
        StartCoroutine(ShowReward());
    }
}
