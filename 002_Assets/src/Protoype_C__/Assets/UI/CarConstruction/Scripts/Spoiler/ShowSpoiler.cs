/*
 * Handles one spoiler entry for the current car. Enabling hides the shared purchase and apply
 * buttons and shows APPLIED when SelectedSpoiler equals SpoilerIndex, AVAILABLE otherwise.
 * Clicking reads this car and spoiler's lock string from ObscuredPrefs, previews the spoiler, and
 * arms ApplySpoiler for an owned, unapplied spoiler or PurchaseSpoiler with index and price for a
 * locked or unseen one.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class ShowSpoiler : MonoBehaviour
{
	public int SpoilerIndex;
	
	public int SpoilerPrice;
	
	public CarManager carManager;
	
	/// <summary>
	/// Taken from carManager.CarIndex at the start of each click to name the prefs key.
	/// </summary>
	int SelectedCar;
	
	public GameObject PurchaseButton;
	
	public GameObject ApplyButton;
	
	public UILabel myLabel;
	
	public UISprite Ribbon;
	
	public Color AppliedColor;
	
	public Color OwnedColor;

	/// <summary>
	/// Resets both shared buttons to hidden so that only a later click decides which one appears.
	/// </summary>
	public virtual void OnEnable ()
	{
		PurchaseButton.SetActive(false);
		
		ApplyButton.SetActive(false);
		
		if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedSpoiler == SpoilerIndex)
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
		
		// The key is car name + "Spoiler" + index, e.g. "CoupeSpoiler0". Values other than
		// Unlocked or Locked leave the car and both buttons as they are.
		if(ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex))
		{
			if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex) == "Unlocked")
			{				
				// The applied check reads the label text written in OnEnable, not the car data.
				if(myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplySpoiler>().SpoilerIndex = SpoilerIndex;
					
					ApplyButton.SetActive(true);
				}
				
				PurchaseButton.SetActive(false);
			
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowSpoiler(SpoilerIndex);
			}
			else if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				
				PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerIndex = SpoilerIndex;
				
				PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerPrice = SpoilerPrice;
				
				PurchaseButton.SetActive(true);
				
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowSpoiler(SpoilerIndex);
			}
		}
		else
		{
			// Saves an unseen spoiler as Locked, so the purchase path is taken through the stored
			// state on later clicks.
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "Spoiler" + SpoilerIndex, "Locked");
			
			PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerIndex = SpoilerIndex;
				
			PurchaseButton.GetComponent<PurchaseSpoiler>().SpoilerPrice = SpoilerPrice;
				
			PurchaseButton.SetActive(true);
			
			ApplyButton.SetActive(false);
			
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowSpoiler(SpoilerIndex);
		}
	}
}
