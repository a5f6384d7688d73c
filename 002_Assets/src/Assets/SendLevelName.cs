/*
 * Starts a level by storing its name in LoadLevel.LevelName and loading the Loading scene. Car
 * series entries first spend one lease.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using Object = UnityEngine.Object;
[Serializable]
public class SendLevelName : MonoBehaviour
{
    public string LevelName;

    public bool isCarSeries;

    public string CarName;

    public virtual void OnClick()
    {
        if (isCarSeries)
        {
            int lease = ObscuredPrefs.GetInt(CarName + "Lease");
            // The lease never drops below zero: 3 becomes 2, while 0 stays 0 and the level still
            // loads.
            if (lease > 0)
            {
                lease = lease - 1;
                ObscuredPrefs.SetInt(CarName + "Lease", lease);
            }
        }
        LoadLevel.LevelName = LevelName;
        SceneManager.LoadScene("Loading", LoadSceneMode.Single);
    }
}
