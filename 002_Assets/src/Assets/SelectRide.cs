/*
 * Shows whether the car carManager is currently showing matches the saved selection. On click, it
 * saves that car under SelectedIndex and pushes its name and performance value to the SelectCar
 * header.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Object = UnityEngine.Object;
[Serializable]
public class SelectRide : MonoBehaviour
{
    public int SelectedIndex;

    public int CurrentIndex;

    public CarManager carManager;

    public string CarName;

    public int CarPR;

    public bool isSelected;

    public UILabel SelectedLabel;

    public SelectCar topDetails;

    public GameObject SelectionSprite;

    public virtual void Update()
    {
    }
    public virtual void OnEnable()
    {
        StartCoroutine(GetData());
    }

    public virtual IEnumerator GetData()
    {
        yield return new WaitForSeconds(0.1f);
        // carManager.CarIndex is read 0.1 s after enabling, not during OnEnable itself.
        CurrentIndex = carManager.CarIndex;
        CarName = carManager.CarNames[CurrentIndex];
        CarPR = ObscuredPrefs.GetInt(carManager.CarNames[CurrentIndex] + "CarPR");
        // Without a saved SelectedIndex, the field keeps its existing value for the comparison
        // below.
        if (ObscuredPrefs.HasKey("SelectedIndex"))
        {
            SelectedIndex = ObscuredPrefs.GetInt("SelectedIndex");
        }
        if (SelectedIndex == CurrentIndex)
        {
            SelectedLabel.text = "Selected";
            SelectionSprite.SetActive(true);
        }
        else
        {
            SelectedLabel.text = "Select Car";
            SelectionSprite.SetActive(false);
        }
        Debug.Log("pass");
    }
    public virtual void OnClick()
    {
        CurrentIndex = carManager.CarIndex;
        CarName = carManager.CarNames[CurrentIndex];
        CarPR = ObscuredPrefs.GetInt(carManager.CarNames[CurrentIndex] + "CarPR");
        topDetails.GetData(CurrentIndex, CarPR);
        // This writes the same SelectedIndex key that SelectCar.OnEnable and GetData read back, so
        // the choice persists across screens.
        ObscuredPrefs.SetInt("SelectedIndex", CurrentIndex);
        SelectedLabel.text = "Selected";
        SelectionSprite.SetActive(true);
    }
}
