/*
 * Drives one button on the car series map. On enable it reads the prestige data and the series
 * progress saved for the current prestige, then shows the button as completed, playable or locked.
 * Clicking plays the button effect and opens SeriesData in place of myMain.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MyCarSeries : MonoBehaviour
{
    public int myStartIndex;
    public int MyIndex;
    public GameObject CompletedSprite;
    public GameObject LockedSprite;
    public GameObject SeriesData;
    public GameObject myMain;
    public int CurrentMission;
    public BackButton backButton;
    public GameObject ButtonEffect;
    public string Prestige;

    public bool isLast;
    public GameObject PrestigeButton;
    public int PrestigeCount;

    public UILabel PrestigeLabel;
    public GameObject PrestigeShow;

    public GameObject InternalPrestige;
    public UILabel InternalLabel;
    void OnEnable()
    {
        // Starts locked so that a button matching neither branch below shows the locked sprite.
        CompletedSprite.SetActive(false);
        LockedSprite.SetActive(true);

        if (ObscuredPrefs.HasKey("Prestige"))
        {
            Prestige = ObscuredPrefs.GetString("Prestige");
            PrestigeCount = ObscuredPrefs.GetInt("PrestigeCount");
            PrestigeLabel.text = "P" + PrestigeCount;
            PrestigeShow.SetActive(true);
            InternalLabel.text = "P" + PrestigeCount;
            InternalPrestige.SetActive(true);
        }

        // The progress key has the prestige string appended, so each prestige keeps its own count.
        // With no saved Prestige, the field keeps its inspector value.
        if (ObscuredPrefs.HasKey("CurrentSeriesMission" + Prestige)) CurrentMission = ObscuredPrefs.GetInt("CurrentSeriesMission" + Prestige);
        else { ObscuredPrefs.SetInt("CurrentSeriesMission" + Prestige, 0); CurrentMission = 0; }

        // The button is completed when progress is past MyIndex. It is playable when myStartIndex
        // <= CurrentMission <= MyIndex; for example, start 5, index 9 and progress 7. Below
        // myStartIndex neither branch runs, and the collider and UIButton are left as they were.
        if (CurrentMission > MyIndex)
        {
            GetComponent<UIButton>().isEnabled = false;
            CompletedSprite.SetActive(true);
            LockedSprite.SetActive(false);
            GetComponent<BoxCollider>().enabled = false;
            //if is last show Prestige
            if(isLast)PrestigeButton.SetActive(true);
        }
        else if (CurrentMission <= MyIndex && CurrentMission >= myStartIndex)
        {
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<UIButton>().isEnabled = true;
            CompletedSprite.SetActive(false);
            LockedSprite.SetActive(false);
        }
    }

    IEnumerator OnClick()
    {

        ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
        SeriesData.SetActive(true);
        backButton.state = myState.atCarSeriesSub;
        myMain.SetActive(false);
    }
}
