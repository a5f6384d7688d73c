/*
 * Drives one paint swatch for either the rims or the body, chosen by isRim; the swatch matches the
 * car only when both colour index and matte flag match. Awake and OnEnable read the current car's
 * CarCustomizationData and set the ribbon to APPLIED or OWNED with the matching colour. OnClick
 * then reads that label text as its state. A click previews the swatch on the car and hands its
 * index and matte flag to the shared ApplyPaint button, which is shown only for a swatch that is
 * not the applied one.
 */
using UnityEngine;

public class ShowPaint : MonoBehaviour {

	/// <summary>
	/// Colour slot this swatch stands for. It is compared with RimColorIndex or BodyColorIndex and
	/// passed to ShowRimColor or ShowBodyColor.
	/// </summary>
	public int myColorIndex;
	
	public CarManager carManager;
	
	public bool isRim;
	
	public bool isMatte;
	
	public GameObject ApplyButton;
	
	public UILabel myLabel;
	
	public UISprite Ribbon;
	
	public Color AppliedColor;
	
	public Color OwnedColor;

	/// <summary>
	/// Runs each time the swatch is enabled, so the ribbon follows changes made while the panel was
	/// hidden. A stored index 2 gloss against this swatch's index 2 matte fails the check and shows
	/// OWNED.
	/// </summary>
	public virtual void OnEnable () {
	
		if(isRim)
		{
			if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RimColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isRimMatte == isMatte)
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "APPLIED";
						
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "OWNED";
						
				Ribbon.color = OwnedColor;
			}
		}
		else
		{
			if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().BodyColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isBodyMatte == isMatte)
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "APPLIED";
						
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "OWNED";
						
				Ribbon.color = OwnedColor;
			}
		}
	}
	
	// Use this for initialization
	public virtual void Awake () {
	
		// Runs the same check as OnEnable, once when the object first loads.
		if(isRim)
		{
			if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().RimColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isRimMatte == isMatte)
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "APPLIED";
						
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "OWNED";
						
				Ribbon.color = OwnedColor;
			}
		}
		else
		{
			if(carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().BodyColorIndex == myColorIndex && carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().isBodyMatte == isMatte)
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "APPLIED";
						
				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(false);
				
				myLabel.text = "OWNED";
						
				Ribbon.color = OwnedColor;
			}
		}
	}
	
	/// <summary>
	/// The label set on enable decides whether the apply button appears. Clicking never changes the
	/// label, so a swatch stays OWNED until it is enabled again.
	/// </summary>
	public virtual void OnClick()
	{
		if(isRim)
		{
			if(myLabel.text == "APPLIED")
			{
				ApplyButton.SetActive(false);

				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(true);

				Ribbon.color = OwnedColor;
			}
			
			// Index and matte flag are written to ApplyPaint on every click, applied or not, so
			// the apply button holds the last swatch clicked.
			ApplyButton.GetComponent<ApplyPaint>().colorIndex = myColorIndex;
			
			ApplyButton.GetComponent<ApplyPaint>().isMatte = isMatte;
			
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowRimColor(isMatte, myColorIndex);
		}
		else
		{
			if(myLabel.text == "APPLIED")
			{
				ApplyButton.SetActive(false);

				Ribbon.color = AppliedColor;
			}
			else
			{
				ApplyButton.SetActive(true);

				Ribbon.color = OwnedColor;
			}
			
			ApplyButton.GetComponent<ApplyPaint>().colorIndex = myColorIndex;
			
			ApplyButton.GetComponent<ApplyPaint>().isMatte = isMatte;
			
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ShowBodyColor(isMatte, myColorIndex);
		}
	}
}
