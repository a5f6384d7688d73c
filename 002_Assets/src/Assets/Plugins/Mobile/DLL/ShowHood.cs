/*
 * Handles one hood option: OnEnable labels it APPLIED or AVAILABLE from the current car's
 * SelectedHood. OnClick previews the hood on the current car and offers apply or purchase
 * according to its ObscuredPrefs entry. The purchase button receives HoodIndex and HoodPrice, and
 * the apply button receives only HoodIndex.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ShowHood : MonoBehaviour
{
	public virtual void OnEnable()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedHood == HoodIndex)
		{
			myLabel.text = "APPLIED";
			Ribbon.color = AppliedColor;
		}
		else
		{
			myLabel.text = "AVAILABLE";
			Ribbon.color = OwnedColor;
		}
	}

	public virtual void OnClick()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		SelectedCar = carManager.CarIndex;
		// A missing key counts as locked: the else branch writes it as "Locked", so a hood with
		// index 1 on car "A" gets "AHood1" = "Locked" on the first click.
		if (ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex))
		{
			if (ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex) == "Unlocked")
			{
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyHood>().HoodIndex = HoodIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHood(HoodIndex);
			}
			else if (ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseHood>().HoodIndex = HoodIndex;
				PurchaseButton.GetComponent<PurchaseHood>().HoodPrice = HoodPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHood(HoodIndex);
			}
		}
		else
		{
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "Hood" + HoodIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseHood>().HoodIndex = HoodIndex;
			PurchaseButton.GetComponent<PurchaseHood>().HoodPrice = HoodPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHood(HoodIndex);
		}
	}

	public int HoodIndex;

	public int HoodPrice;

	public CarManager carManager;

	private int SelectedCar;

	public GameObject PurchaseButton;

	public GameObject ApplyButton;

	public UILabel myLabel;

	public UISprite Ribbon;

	public Color AppliedColor;

	public Color OwnedColor;
}
