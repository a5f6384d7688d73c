/*
 * Spoiler shop button that fills its price label when enabled and, on click, asks the current
 * car's CarCustomizationData to buy this spoiler index at this price.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseSpoiler : MonoBehaviour
{

	public int SpoilerIndex;

	public int SpoilerPrice;

	public CarManager carManager;

	public GameObject[] SpoilerButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(SpoilerPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SpoilerPurchase(SpoilerIndex, SpoilerPrice);
	
	/// <summary>
	/// Resets all spoiler buttons to AVAILABLE and the owned colour, then marks this index alone as
	/// APPLIED.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < SpoilerButtons.Length; i = i + 1)
		{
			SpoilerButtons[i].GetComponent<ShowSpoiler>().myLabel.text = "AVAILABLE";
			SpoilerButtons[i].GetComponent<ShowSpoiler>().Ribbon.color = SpoilerButtons[i].GetComponent<ShowSpoiler>().OwnedColor;
		}
		SpoilerButtons[SpoilerIndex].GetComponent<ShowSpoiler>().myLabel.text = "APPLIED";
		SpoilerButtons[SpoilerIndex].GetComponent<ShowSpoiler>().Ribbon.color = SpoilerButtons[SpoilerIndex].GetComponent<ShowSpoiler>().AppliedColor;
	}
}
