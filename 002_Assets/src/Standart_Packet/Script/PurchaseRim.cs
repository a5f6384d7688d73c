/*
 * Rim shop button that shows its price when enabled and asks the current car's
 * CarCustomizationData to buy this rim on click.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PurchaseRim : MonoBehaviour
{

	public int RimIndex;

	public int RimPrice;

	public CarManager carManager;

	public GameObject[] RimButtons;

	public UILabel PriceLabel;
	
	
	public virtual void OnEnable() => PriceLabel.text = Convert.ToString(RimPrice);
	
	public virtual void OnClick() => carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RimPurchase(RimIndex, RimPrice);
	
	/// <summary>
	/// Clears every rim button to AVAILABLE before marking this index APPLIED, so exactly one shows
	/// as applied.
	/// </summary>
	public virtual void ReCalculatePurchase()
	{
		for (int i = 0; i < RimButtons.Length; i = i + 1)
		{
			RimButtons[i].GetComponent<ShowRims>().myLabel.text = "AVAILABLE";
			RimButtons[i].GetComponent<ShowRims>().Ribbon.color = RimButtons[i].GetComponent<ShowRims>().OwnedColor;
		}
		RimButtons[RimIndex].GetComponent<ShowRims>().myLabel.text = "APPLIED";
		RimButtons[RimIndex].GetComponent<ShowRims>().Ribbon.color = RimButtons[RimIndex].GetComponent<ShowRims>().AppliedColor;
	}
}
