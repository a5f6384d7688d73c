/*
 * Handles one rim entry for the car at carManager.CarIndex. OnEnable hides the shared purchase and
 * apply buttons and labels the entry APPLIED or AVAILABLE from SelectedRim. OnClick reads the
 * rim's lock state from ObscuredPrefs, previews the rim on the car, and arms either the apply
 * button or the purchase button with this rim's index and price.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class ShowRims : MonoBehaviour {

	public int RimIndex;
	
	public int RimPrice;
	
	public CarManager carManager;
	
	/// <summary>
	/// Copy of carManager.CarIndex taken at click time and used to build the prefs key.
	/// </summary>
	int SelectedCar;
	
	public GameObject PurchaseButton;
	
	public GameObject ApplyButton;
	
	public UILabel myLabel;
	
	public UISprite Ribbon;
	
	public Color AppliedColor;
	
	public Color OwnedColor;

	/// <summary>
	/// Hiding both shared buttons first clears any button that another entry armed before the list
	/// was reopened.
	/// </summary>
	public virtual void OnEnable () {
	
		PurchaseButton.SetActive(false);
		
		ApplyButton.SetActive(false);
		
		if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedRim == RimIndex)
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
		
		// The key is the car name plus "Rim" plus the index: a car named Coupe with RimIndex 3
		// uses "CoupeRim3". A stored value other than Unlocked or Locked matches neither branch,
		// so both buttons stay hidden and the car is not changed.
		if(ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "Rim" + RimIndex))
		{
			if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Rim" + RimIndex) == "Unlocked")
			{				
				// The label from OnEnable acts as the applied state, so an already applied rim
				// gets no apply button.
				if(myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyRim>().RimIndex = RimIndex;
					
					ApplyButton.SetActive(true);
				}
				
				PurchaseButton.SetActive(false);
			
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRim(RimIndex);
			}
			else if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Rim" + RimIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				
				PurchaseButton.GetComponent<PurchaseRim>().RimIndex = RimIndex;
				
				PurchaseButton.GetComponent<PurchaseRim>().RimPrice = RimPrice;
				
				PurchaseButton.SetActive(true);
				
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRim(RimIndex);
			}
		}
		else
		{
			// A rim with no key yet is saved as Locked, so later clicks go through the Locked
			// branch.
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "Rim" + RimIndex, "Locked");
			
			PurchaseButton.GetComponent<PurchaseRim>().RimIndex = RimIndex;
				
			PurchaseButton.GetComponent<PurchaseRim>().RimPrice = RimPrice;
				
			PurchaseButton.SetActive(true);
			
			ApplyButton.SetActive(false);
			
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRim(RimIndex);
		}
	}
}
