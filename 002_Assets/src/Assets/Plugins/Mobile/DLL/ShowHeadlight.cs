/*
 * Controls one headlight option: enabling it labels the option APPLIED or AVAILABLE by comparing
 * HeadlightIndex with the current car's SelectedHeadlight, and colors the ribbon to match.
 * Clicking it previews that headlight on the current car. It shows the apply button for an
 * unlocked option not yet applied, or the purchase button, primed with index and price, for a
 * locked one. Unlock state lives in ObscuredPrefs under a key built from the car's name,
 * "Headlight" and the index.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ShowHeadlight : MonoBehaviour
{
	public virtual void OnEnable()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedHeadlight == HeadlightIndex)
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
		if (ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex))
		{
			if (ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex) == "Unlocked")
			{
				// This relies on the label text that OnEnable wrote, so an applied option shows
				// neither button.
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyHeadlight>().HeadlightIndex = HeadlightIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHeadlight(HeadlightIndex);
			}
			else if (ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightIndex = HeadlightIndex;
				PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightPrice = HeadlightPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHeadlight(HeadlightIndex);
			}
		}
		else
		{
			// A headlight seen for the first time is stored as "Locked", so later clicks take the
			// locked branch above.
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "Headlight" + HeadlightIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightIndex = HeadlightIndex;
			PurchaseButton.GetComponent<PurchaseHeadlight>().HeadlightPrice = HeadlightPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowHeadlight(HeadlightIndex);
		}
	}

	public int HeadlightIndex;

	public int HeadlightPrice;

	public CarManager carManager;

	private int SelectedCar;

	public GameObject PurchaseButton;

	public GameObject ApplyButton;

	public UILabel myLabel;

	public UISprite Ribbon;

	public Color AppliedColor;

	public Color OwnedColor;
}
