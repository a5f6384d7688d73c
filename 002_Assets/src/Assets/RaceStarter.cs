/*
 * Runs the pre-race sequence. StartAnim freezes the cars, aims the follow camera at the player,
 * then shows the controls menu on a first run or calls CheckInstructions. CheckInstructions shows
 * the saved scheme's instruction panel once, or starts the countdown straight away.
 * HideInstructions closes the panels and starts the countdown. StartRace then hands control to the
 * cars, the race timer and nos regeneration.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Object = UnityEngine.Object;
[Serializable]
public class RaceStarter : MonoBehaviour
{
    public int countMax;

    private int countDown;

    public GameObject[] LabelsObjs;

    public GameObject Enemy;

    public GameObject Player;

    public GameObject FollowCamera;

    public RaceTimer UITimer;

    public GameObject[] UIContents;

    public GameObject[] InstructionMenu;

    public GameObject ControlsMenu;

    public GameObject Dirtness;

    public NosButton nosButton;

    public bool once;

    public CopsManager copManager;

    public virtual void Start()
    {
        Player = GameObject.FindWithTag("Player");
        // Enemy is looked up for every game type except TimeTrial; the Enemy calls in StartRace
        // and StartAnim for Mission, Multiplayer and Welcome depend on this lookup.
        if (GameManager.GameType != "TimeTrial" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
        {
            Enemy = GameObject.FindWithTag("Enemy");
        }
        Player.GetComponent<RCC_CarControllerV3>().enabled = true;
    }
    public virtual IEnumerator StartRace()
    {
        yield return new WaitForSeconds(1.3f);
        // Counts countMax down to 0 and shows LabelsObjs[countDown] for one second each, so
        // LabelsObjs needs at least countMax + 1 entries. With countMax 3, labels 3, 2, 1 and 0
        // show in turn, and the race UI appears with label 2. Controls unlock about 5.3 s after
        // the call.
        countDown = countMax;
        while (countDown > -1)
        {
            if (countDown == 2)
            {
                LabelsObjs[countDown].SetActive(true);
                for (var i = 0; i < UIContents.Length; i++)
                {
                    UIContents[i].SetActive(true);
                }
            }
            else
            {
                LabelsObjs[countDown].SetActive(true);
            }
            yield return new WaitForSeconds(1);
            LabelsObjs[countDown].SetActive(false);
            countDown--;
        }
        // Only these modes turn the enemy's controls and AiCarReset back on.
        if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
        {
            Enemy.GetComponent<RCC_CarControllerV3>().EnableControls();
            Enemy.GetComponent<AiCarReset>().enabled = true;
        }
        // Enabling the controller before EnableControls undoes the DisableControls message sent in
        // StartAnim.
        Player.GetComponent<RCC_CarControllerV3>().enabled = true;
        Player.GetComponent<RCC_CarControllerV3>().EnableControls();
        UITimer.StartNow();
        StartCoroutine(nosButton.InitRegen());
    }

    public virtual void StartAnim()
    {
        if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
        {
            Enemy.SendMessage("DisableControls");
        }
        Player.SendMessage("DisableControls");
        FollowCamera.GetComponent<RCC_Camera>().playerCar = Player.transform;
        // A missing ControlsShown key sends the player to the scheme choice menu rather than the
        // instruction check.
        if (!ObscuredPrefs.HasKey("ControlsShown"))
        {
            StartCoroutine(ShowControls());
        }
        else
        {
            CheckInstructions();
        }
    }
    public virtual IEnumerator ShowControls()
    {
        yield return new WaitForSeconds(0.3f);
        ControlsMenu.SetActive(true);
    }
    /// <summary>
    /// controltype 0 saves Button and any other value saves Tilt, marking that scheme's panel as
    /// seen so CheckInstructions skips it later. This starts cop chatter but not the race;
    /// HideInstructions starts the race.
    /// </summary>
    public virtual IEnumerator ShowInstructionsAndStart(int controltype)
    {
        yield return new WaitForSeconds(0.3f);
        ControlsMenu.SetActive(false);
        InstructionMenu[controltype].SetActive(true);
        if (controltype == 0)
        {
            ObscuredPrefs.SetString("ButtonIntstruction", "Shown");
            ObscuredPrefs.SetString("Controls", "Button");
        }
        else
        {
            ObscuredPrefs.SetString("TiltIntstruction", "Shown");
            ObscuredPrefs.SetString("Controls", "Tilt");
        }
        StartCoroutine(copManager.Chatter());
    }

    public virtual void CheckInstructions()
    {
        // If Controls holds neither Button nor Tilt, nothing is started here.
        if (ObscuredPrefs.GetString("Controls") == "Button")
        {
            if (!ObscuredPrefs.HasKey("ButtonIntstruction"))
            {
                StartCoroutine(ShowInstructionsAndStart(0));
            }
            else
            {
                StartCoroutine(StartRace());
                StartCoroutine(copManager.Chatter());
            }
        }
        else
        {
            if (ObscuredPrefs.GetString("Controls") == "Tilt")
            {
                if (!ObscuredPrefs.HasKey("TiltIntstruction"))
                {
                    StartCoroutine(ShowInstructionsAndStart(1));
                }
                else
                {
                    StartCoroutine(StartRace());
                    StartCoroutine(copManager.Chatter());
                }
            }
        }

    }
    public virtual void HideInstructions()
    {
        for (var a = 0; a < InstructionMenu.Length; a++)
        {
            InstructionMenu[a].SetActive(false);
        }
        // With ControlsShown set, later StartAnim calls go straight to CheckInstructions.
        ObscuredPrefs.SetString("ControlsShown", "Yes");
        StartCoroutine(StartRace());
    }
}
