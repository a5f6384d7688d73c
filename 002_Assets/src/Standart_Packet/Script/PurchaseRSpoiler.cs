/*
 * Roof-spoiler shop button: it writes its price into the label when enabled and, on click, hands
 * this index and price to the selected car's CarCustomizationData.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseRSpoiler : MonoBehaviour
{

	public int RSpoilerIndex;

	public int RSpoilerPrice;

	public CarManager carManager;

	public GameObject[] RSpoilerButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(RSpoilerPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RSpoilerPurchase(RSpoilerIndex, RSpoilerPrice);
	
	/// <summary>
	/// Sets all roof-spoiler buttons to AVAILABLE with the owned colour, then marks only this index
	/// APPLIED with the applied colour.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < RSpoilerButtons.Length; i = i + 1)
		{
			RSpoilerButtons[i].GetComponent<ShowRoofSpoiler>().myLabel.text = "AVAILABLE";
			RSpoilerButtons[i].GetComponent<ShowRoofSpoiler>().Ribbon.color = RSpoilerButtons[i].GetComponent<ShowRoofSpoiler>().OwnedColor;
		}
		RSpoilerButtons[RSpoilerIndex].GetComponent<ShowRoofSpoiler>().myLabel.text = "APPLIED";
		RSpoilerButtons[RSpoilerIndex].GetComponent<ShowRoofSpoiler>().Ribbon.color = RSpoilerButtons[RSpoilerIndex].GetComponent<ShowRoofSpoiler>().AppliedColor;
	}
}
