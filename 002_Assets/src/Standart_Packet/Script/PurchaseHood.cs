/*
 * Hood shop button that shows its price on enable and sends its index and price to the current
 * car's CarCustomizationData on click.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseHood : MonoBehaviour
{

	public int HoodIndex;

	public int HoodPrice;

	public CarManager carManager;

	public GameObject[] HoodButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(HoodPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().HoodPurchase(HoodIndex, HoodPrice);
	
	/// <summary>
	/// Every hood button is set to AVAILABLE first, so afterwards only this index reads APPLIED.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < HoodButtons.Length; i = i + 1)
		{
			HoodButtons[i].GetComponent<ShowHood>().myLabel.text = "AVAILABLE";
			HoodButtons[i].GetComponent<ShowHood>().Ribbon.color = HoodButtons[i].GetComponent<ShowHood>().OwnedColor;
		}
		HoodButtons[HoodIndex].GetComponent<ShowHood>().myLabel.text = "APPLIED";
		HoodButtons[HoodIndex].GetComponent<ShowHood>().Ribbon.color = HoodButtons[HoodIndex].GetComponent<ShowHood>().AppliedColor;
	}
}
