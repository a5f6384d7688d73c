/*
 * Scoop shop button: it shows its price on enable and, on click, passes this scoop index and price
 * to the selected car's CarCustomizationData.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseScoop : MonoBehaviour
{

	public int ScoopIndex;

	public int ScoopPrice;

	public CarManager carManager;

	public GameObject[] ScoopButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(ScoopPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ScoopPurchase(ScoopIndex, ScoopPrice);
	
	/// <summary>
	/// Every scoop button becomes AVAILABLE in the owned colour, then only this index is marked
	/// APPLIED in the applied colour.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < ScoopButtons.Length; i = i + 1)
		{
			ScoopButtons[i].GetComponent<ShowScoop>().myLabel.text = "AVAILABLE";
			ScoopButtons[i].GetComponent<ShowScoop>().Ribbon.color = ScoopButtons[i].GetComponent<ShowScoop>().OwnedColor;
		}
		ScoopButtons[ScoopIndex].GetComponent<ShowScoop>().myLabel.text = "APPLIED";
		ScoopButtons[ScoopIndex].GetComponent<ShowScoop>().Ribbon.color = ScoopButtons[ScoopIndex].GetComponent<ShowScoop>().AppliedColor;
	}
}
