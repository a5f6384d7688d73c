/*
 * Drives the header of the car selection screen. OnClick opens the selection view once. The name
 * and performance labels come from the saved SelectedIndex on enable, from GetData when a ride is
 * picked, or from UpgradePR.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Object = UnityEngine.Object;
[Serializable]
public class SelectCar : MonoBehaviour
{
    public bool isClickable;

    public GameObject SelectionMain;

    public BackButton backButton;

    public GameObject ButtonEffect;

    public GameObject StoryMain;

    public string[] CarName;

    public string[] DisplayName;

    public int CarPR;

    public UILabel NameLabel;

    public UILabel PRLabel;

    private int SelectedIndex;

    public CarManager carManager;

    public GameObject SelectIcon;

    public virtual void OnClick()
    {
        if (isClickable)
        {
            // Clearing isClickable makes later clicks do nothing until something sets it back.
            isClickable = false;
            ButtonEffect.SetActive(true);
            SelectionMain.SetActive(true);
            backButton.state = myState.atCarSelection;
            Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
            StoryMain.SetActive(false);
            SelectIcon.SetActive(false);
        }
    }
    /// <summary>
    /// NameIndex indexes DisplayName and becomes SelectedIndex, so a later UpgradePR re-reads this
    /// car's value.
    /// </summary>
    public virtual void GetData(int NameIndex, int carPR)
    {
        NameLabel.text = DisplayName[NameIndex];
        SelectedIndex = NameIndex;
        CarPR = carPR;
        PRLabel.text = CarPR.ToString();
    }
    public virtual void OnEnable()
    {
        if (ObscuredPrefs.HasKey("SelectedIndex"))
        {
            SelectedIndex = ObscuredPrefs.GetInt("SelectedIndex");
            NameLabel.text = DisplayName[SelectedIndex];
            // The key is the car name plus CarPR, so a car named Alpha reads AlphaCarPR. CarName
            // and DisplayName must line up by index and cover every saved index.
            CarPR = ObscuredPrefs.GetInt(CarName[SelectedIndex] + "CarPR");
            PRLabel.text = CarPR.ToString();
        }
    }
    public virtual void UpgradePR()
    {
        CarPR = ObscuredPrefs.GetInt(CarName[SelectedIndex] + "CarPR");
        PRLabel.text = CarPR.ToString();
    }
}
