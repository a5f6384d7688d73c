/*
 * Drives one body kit option in the customization screen: on enable it marks the option as applied
 * or available by comparing BodyKitIndex with the current car's SelectedBodyKit, and on click it
 * previews that kit on the current car and reveals either the apply or the purchase button.
 * Ownership is kept in ObscuredPrefs under a key built from the car's name, "BodyKit" and the
 * index, holding "Unlocked" or "Locked". OnClick reads the label text that OnEnable set, so
 * enabling must come first for the applied check to hold.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ShowBodyKit : MonoBehaviour
{
	public virtual void OnEnable()
	{
		PurchaseButton.SetActive(false);
		ApplyButton.SetActive(false);
		if (carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedBodyKit == BodyKitIndex)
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
		// For CarNames entry "A" and index 3 the key is "ABodyKit3". Both buttons were hidden
		// above, so a stored value other than the two checked below leaves them hidden and skips
		// the preview.
		if (ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex))
		{
			if (ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex) == "Unlocked")
			{
				if (myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyBodyKit>().BodyKitIndex = BodyKitIndex;
					ApplyButton.SetActive(true);
				}
				PurchaseButton.SetActive(false);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyKit(BodyKitIndex);
			}
			else if (ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitIndex = BodyKitIndex;
				PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitPrice = BodyKitPrice;
				PurchaseButton.SetActive(true);
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyKit(BodyKitIndex);
			}
		}
		else
		{
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "BodyKit" + BodyKitIndex, "Locked");
			PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitIndex = BodyKitIndex;
			PurchaseButton.GetComponent<PurchaseBodyKit>().BodyKitPrice = BodyKitPrice;
			PurchaseButton.SetActive(true);
			ApplyButton.SetActive(false);
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyKit(BodyKitIndex);
		}
	}

	public int BodyKitIndex;

	public int BodyKitPrice;

	public CarManager carManager;

	private int SelectedCar;

	public GameObject PurchaseButton;

	public GameObject ApplyButton;

	public UILabel myLabel;

	public UISprite Ribbon;

	public Color AppliedColor;

	public Color OwnedColor;
}
