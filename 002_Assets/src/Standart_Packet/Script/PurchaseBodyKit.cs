/*
 * Body-kit shop button: it shows its price on enable and, on click, asks the selected car's
 * CarCustomizationData to buy this kit index at this price.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseBodyKit : MonoBehaviour
{

	public int BodyKitIndex;

	public int BodyKitPrice;

	public CarManager carManager;

	public GameObject[] BodyKitButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(BodyKitPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().BodyKitPurchase(BodyKitIndex, BodyKitPrice);
	
	/// <summary>
	/// Marks every body-kit button AVAILABLE in its owned colour, then marks only this index
	/// APPLIED; an index past the array end throws.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < BodyKitButtons.Length; i = i + 1)
		{
			BodyKitButtons[i].GetComponent<ShowBodyKit>().myLabel.text = "AVAILABLE";
			BodyKitButtons[i].GetComponent<ShowBodyKit>().Ribbon.color = BodyKitButtons[i].GetComponent<ShowBodyKit>().OwnedColor;
		}
		BodyKitButtons[BodyKitIndex].GetComponent<ShowBodyKit>().myLabel.text = "APPLIED";
		BodyKitButtons[BodyKitIndex].GetComponent<ShowBodyKit>().Ribbon.color = BodyKitButtons[BodyKitIndex].GetComponent<ShowBodyKit>().AppliedColor;
	}
}
