/*
 * Handles one scoop entry for the car at carManager.CarIndex. OnEnable labels it APPLIED when
 * SelectedScoop equals ScoopIndex, otherwise AVAILABLE, after hiding the purchase and apply
 * buttons. OnClick uses the ObscuredPrefs string for this car and scoop to decide between showing
 * ApplyScoop and showing PurchaseScoop with index and price, and previews the scoop on the car in
 * every Unlocked or Locked case.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class ShowScoop : MonoBehaviour
{
	public int ScoopIndex;
	
	public int ScoopPrice;
	
	public CarManager carManager;
	
	/// <summary>
	/// Holds carManager.CarIndex from the latest click, used to look up the car name.
	/// </summary>
	int SelectedCar;
	
	public GameObject PurchaseButton;
	
	public GameObject ApplyButton;
	
	public UILabel myLabel;
	
	public UISprite Ribbon;
	
	public Color AppliedColor;
	
	public Color OwnedColor;

	/// <summary>
	/// Each enable starts with both shared buttons hidden, so a previous entry's choice is not left
	/// showing.
	/// </summary>
	public virtual void OnEnable ()
	{
		PurchaseButton.SetActive(false);
		
		ApplyButton.SetActive(false);
		
		if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().SelectedScoop == ScoopIndex)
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
		
		// The key joins car name, "Scoop" and index, such as "CoupeScoop2". An unexpected stored
		// value skips both branches, with no preview and no button.
		if(ObscuredPrefs.HasKey(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex))
		{
			if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex) == "Unlocked")
			{				
				// Relies on the label text from OnEnable; an applied scoop only previews, with no
				// apply button.
				if(myLabel.text == "APPLIED")
				{
					ApplyButton.SetActive(false);
				}
				else
				{
					ApplyButton.GetComponent<ApplyScoop>().ScoopIndex = ScoopIndex;
					
					ApplyButton.SetActive(true);
				}
				
				PurchaseButton.SetActive(false);
			
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowScoop(ScoopIndex);
			}
			else if(ObscuredPrefs.GetString(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex) == "Locked")
			{
				ApplyButton.SetActive(false);
				
				PurchaseButton.GetComponent<PurchaseScoop>().ScoopIndex = ScoopIndex;
				
				PurchaseButton.GetComponent<PurchaseScoop>().ScoopPrice = ScoopPrice;
				
				PurchaseButton.SetActive(true);
				
				carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowScoop(ScoopIndex);
			}
		}
		else
		{
			// An unseen scoop is written as Locked before the purchase button is armed, so the key
			// exists for later clicks.
			ObscuredPrefs.SetString(carManager.CarNames[SelectedCar] + "Scoop" + ScoopIndex, "Locked");
			
			PurchaseButton.GetComponent<PurchaseScoop>().ScoopIndex = ScoopIndex;
				
			PurchaseButton.GetComponent<PurchaseScoop>().ScoopPrice = ScoopPrice;
				
			PurchaseButton.SetActive(true);
			
			ApplyButton.SetActive(false);
			
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowScoop(ScoopIndex);
		}
	}
}
