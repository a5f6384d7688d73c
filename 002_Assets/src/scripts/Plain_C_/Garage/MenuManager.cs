/*
 * Chooses the first menu shown whenever this object is enabled. A new player, detected by the
 * missing FirstRun key, gets the welcome screen with the back button locked. Otherwise the
 * GameManager flags pick story, series, multiplayer or the main menu, checked in that order.
 * ShowGarage and ShowButton move on from the welcome screen.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MenuManager : MonoBehaviour
{
    public BackButton backButton;
    public GameObject MainMenu;
    public GameObject StoryMenu;
    public GameObject GarageMenu;
    public GameObject WelcomeScreen;
    public GameObject ContinueButton;
    public GameObject ButtonEffect;
    public SelectCar carSelect;
    public GameObject SeriesMenu;

    public GameObject MultiplayerMenu;
    public GameObject MultiSetup;

    void OnEnable()
    {
        // FirstRun is not written in this file, so this branch runs again on every enable until
        // the key exists.
        if (!ObscuredPrefs.HasKey("FirstRun"))
        {
            WelcomeScreen.SetActive(true);
            //Set BRZ Blue Prints to show from welcome screen
            ObscuredPrefs.SetInt("BRZBluePrints", 3);
            backButton.Clickable = false;
        }
        else
        {
            //From Story Mode
            if (GameManager.FromStory)
            {
                StoryMenu.SetActive(true);
                backButton.state = myState.atStory;
                carSelect.isClickable = true;
            }
            //From Series Mode
            else if (GameManager.FromSeries)
            {
                SeriesMenu.SetActive(true);
                backButton.state = myState.atCarSeries;
                carSelect.isClickable = false;
            }
            //From Multiplayer
            else if (GameManager.FromMultiplayer)
            {
                MultiSetup.SetActive(true);
                MultiplayerMenu.SetActive(true);
                backButton.state = myState.atMultiplayerMain;
                carSelect.isClickable = false;
            }
            //Otherwise
            else
            {
                MainMenu.SetActive(true);
                backButton.state = myState.atMain;
            }
        }
    }

    public IEnumerator ShowGarage()
    {
        ButtonEffect.SetActive(true);
		// Waits one sixth of the ButtonEffect clip's length so the effect starts before the
		// screens swap. The back button stays unclickable in the garage as well.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
        WelcomeScreen.SetActive(false);
        GarageMenu.SetActive(true);
        backButton.state = myState.atGarage;
        backButton.Clickable = false;
    }

    public void ShowButton()
    {
        ContinueButton.SetActive(true);
    }

}
