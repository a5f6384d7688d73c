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
            var a = 0;
            a = ObscuredPrefs.GetInt(CarName + "Lease");
            if (a > 0)
            {
                a = a - 1;
                ObscuredPrefs.SetInt(CarName + "Lease", a);
            }
        }
        LoadLevel.LevelName = LevelName;
        SceneManager.LoadScene("Loading", LoadSceneMode.Single);
    }

    public virtual void Main()
    {
    }
}
