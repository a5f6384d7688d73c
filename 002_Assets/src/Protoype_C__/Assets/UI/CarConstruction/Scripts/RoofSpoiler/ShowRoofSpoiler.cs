/*
 * Handles one roof spoiler entry for the current car. On enable it hides the purchase and apply
 * buttons and marks the entry APPLIED when SelectedRSpoiler equals its index, otherwise AVAILABLE.
 * On click it checks the ObscuredPrefs lock string for this car and spoiler and previews the part.
 * An unlocked, unapplied part arms ApplyRSpoiler; a locked or unseen part arms PurchaseRSpoiler
 * with index and price.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class ShowRoofSpoiler : MonoBehaviour
{
	public int RSpoilerIndex;
	
	public int RSpoilerPrice;
	
	public CarManager carManager;
	
	/// <summary>
	/// Set from carManager.CarIndex on each click and read only to pick the car name for the key.
	/// </summary>
	int SelectedCar;
	
	public GameObject PurchaseButton;
	
	public GameObject ApplyButton;
	
	public UILabel myLabel;
	
	public UISprite Ribbon;
	
	public Color AppliedColor;
	
	public Color OwnedColor;

	/// <summary>
	/// Clears both shared buttons so that only a click on an entry shows one again.
	/// </summary>
	public virtual void OnEnable ()
	{
		PurchaseButton.SetActive(false);
		
		ApplyButton.SetActive(false);
		
		if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedRSpoiler == RSpoilerIndex)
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
		
		// For car Coupe and index 1 the key is "CoupeRSpoiler1". If the stored string is neither
		// Unlocked nor Locked, nothing beyond the initial hiding happens.
		if(ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex))
		{
			if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex) == "Unlocked")
			{				
				// An applied part is told apart only by its label text, which OnEnable set.
				if(myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyRSpoiler>().RSpoilerIndex = RSpoilerIndex;
					
					ApplyButton.SetActive(true);
				}
				
				PurchaseButton.SetActive(false);
			
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRSpoiler(RSpoilerIndex);
			}
			else if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				
				PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerIndex = RSpoilerIndex;
				
				PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerPrice = RSpoilerPrice;
				
				PurchaseButton.SetActive(true);
				
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRSpoiler(RSpoilerIndex);
			}
		}
		else
		{
			// First click on an unseen roof spoiler stores Locked, so it counts as unowned from
			// then on.
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "RSpoiler" + RSpoilerIndex, "Locked");
			
			PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerIndex = RSpoilerIndex;
				
			PurchaseButton.GetComponent<PurchaseRSpoiler>().RSpoilerPrice = RSpoilerPrice;
				
			PurchaseButton.SetActive(true);
			
			ApplyButton.SetActive(false);
			
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRSpoiler(RSpoilerIndex);
		}
	}
}
