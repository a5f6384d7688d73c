/*
 * Measures race time from StartNow and refreshes a minutes:seconds:tenths label every physics
 * step. StopTimer keeps the lowest millisecond time per mode in saved preferences.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Object = UnityEngine.Object;
[Serializable]
public class RaceTimer : MonoBehaviour
{
    public float timecount;

    private float starttime;

    private string timeCounter;

    public bool start;

    public int TimeMiliSec;

    public UILabel myTimerLabel;

    private int min;

    private int sec;

    private int fraction;

    public virtual void Start()
    {
    }
    public virtual void StartNow()
    {
        start = true;
        starttime = Time.time;
    }
    public virtual void FixedUpdate()
    {
        if (start)
        {
            timecount = Time.time - starttime;
            // Example: 75.46 s gives min 1, sec 15, fraction 4 (754.6 mod 10), label 01:15:04 and
            // TimeMiliSec 75460.
            min = (int)Mathf.Floor(timecount / 60);
            sec = (int)(timecount % 60);
            fraction = (int)((timecount * 10) % 10);
            TimeMiliSec = (int)(timecount * 1000);
            timeCounter = string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction);
            myTimerLabel.text = timeCounter;
        }
    }
    public virtual void StopTimer()
    {
        start = false;
        // Mission and Multiplayer share the MissionTime best and every other mode uses TrialTime;
        // a stored time is only replaced by a lower one.
        if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer")
        {
            if (ObscuredPrefs.HasKey("MissionTime"))
            {
                var missionTime = ObscuredPrefs.GetInt("MissionTime");
                if (TimeMiliSec < missionTime)
                {
                    ObscuredPrefs.SetInt("MissionTime", TimeMiliSec);
                }
            }
            else
            {
                ObscuredPrefs.SetInt("MissionTime", TimeMiliSec);
            }
        }
        else
        {
            var trialTime = ObscuredPrefs.GetInt("TrialTime");
            if (TimeMiliSec < trialTime)
            {
                ObscuredPrefs.SetInt("TrialTime", TimeMiliSec);
            }
            else if (!ObscuredPrefs.HasKey("TrialTime"))
            {
                // This branch is reached when the first check fails, so on a first run a missing
                // TrialTime key gets written here.
                ObscuredPrefs.SetInt("TrialTime", TimeMiliSec);
            }
        }
    }
}
