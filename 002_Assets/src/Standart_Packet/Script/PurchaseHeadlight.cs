/*
 * Headlight shop button: it shows its price when enabled and, when clicked, passes this headlight
 * index and price to the selected car's CarCustomizationData.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseHeadlight : MonoBehaviour
{

	public int HeadlightIndex;

	public int HeadlightPrice;

	public CarManager carManager;

	public GameObject[] HeadlightButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(HeadlightPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().HeadlightPurchase(HeadlightIndex, HeadlightPrice);
	
	/// <summary>
	/// Resets all headlight buttons to AVAILABLE with the owned colour, then marks just this index
	/// APPLIED in the applied colour.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < HeadlightButtons.Length; i = i + 1)
		{
			HeadlightButtons[i].GetComponent<ShowHeadlight>().myLabel.text = "AVAILABLE";
			HeadlightButtons[i].GetComponent<ShowHeadlight>().Ribbon.color = HeadlightButtons[i].GetComponent<ShowHeadlight>().OwnedColor;
		}
		HeadlightButtons[HeadlightIndex].GetComponent<ShowHeadlight>().myLabel.text = "APPLIED";
		HeadlightButtons[HeadlightIndex].GetComponent<ShowHeadlight>().Ribbon.color = HeadlightButtons[HeadlightIndex].GetComponent<ShowHeadlight>().AppliedColor;
	}
}
