/*
 * On click, applies a body or rim colour, matte or metallic, to the car at carManager's CarIndex.
 * It then relabels the palette swatches and switches this swatch's object off.
 * RecalculataApplication marks every swatch in both arrays "OWNED" with its owned ribbon colour.
 * Next it marks the swatch at colorIndex in the chosen finish's array "APPLIED". Because each loop
 * indexes both arrays with a bound taken from one of them, MattePallets and MettalicPallets must
 * be the same length and in matching order.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyPaint : MonoBehaviour
{   
	/// <summary>
	/// isRim only picks which CarCustomizationData method receives the colour; the relabelling is
	/// the same for rim and body.
	/// </summary>
	public bool isRim;
	public bool isMatte;
	
	public CarManager carManager;
	public int colorIndex;
	public GameObject[] MettalicPallets;
	public GameObject[] MattePallets;
	
	public virtual void OnClick()
	{
		if (isRim)
		{
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRimColor(isMatte, colorIndex);
			RecalculataApplication();
			// Relabelling happens before the object is switched off, so colorIndex still names
			// this swatch's entry.
			gameObject.SetActive(false);
		}
		else 
		{
			carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyBodyColor(isMatte, colorIndex);
			RecalculataApplication();
			gameObject.SetActive(false);
		}
	}
	
	public virtual void RecalculataApplication()
	{
		// Only isMatte changes the outcome here: it picks which array gets the APPLIED mark and
		// which length bounds the loop.
		if (isRim)
		{
			if (isMatte)
			{
				for (int i=0; i < MattePallets.Length; i++)
				{
					MattePallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MettalicPallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MattePallets[i].GetComponent<ShowPaint>().Ribbon.color = MattePallets[i].GetComponent<ShowPaint>().OwnedColor;
					MettalicPallets[i].GetComponent<ShowPaint>().Ribbon.color = MettalicPallets[i].GetComponent<ShowPaint>().OwnedColor;
				}
				// Example: isMatte true and colorIndex 2 first make every swatch OWNED, then only
				// MattePallets[2] shows APPLIED. A previously applied metallic swatch therefore
				// loses its mark.
				MattePallets[colorIndex].GetComponent<ShowPaint>().myLabel.text = "APPLIED";
				MattePallets[colorIndex].GetComponent<ShowPaint>().Ribbon.color = MattePallets[colorIndex].GetComponent<ShowPaint>().AppliedColor;
			}
			else 
			{
				for (int i=0; i < MettalicPallets.Length; i++)
				{
					MattePallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MettalicPallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MattePallets[i].GetComponent<ShowPaint>().Ribbon.color = MattePallets[i].GetComponent<ShowPaint>().OwnedColor;
					MettalicPallets[i].GetComponent<ShowPaint>().Ribbon.color = MettalicPallets[i].GetComponent<ShowPaint>().OwnedColor;
				}
				MettalicPallets[colorIndex].GetComponent<ShowPaint>().myLabel.text = "APPLIED";
				MettalicPallets[colorIndex].GetComponent<ShowPaint>().Ribbon.color = MettalicPallets[colorIndex].GetComponent<ShowPaint>().AppliedColor;
			}
		}
		else
		{
			if (isMatte)
			{
				for (int i=0; i < MattePallets.Length; i++)
				{
					MattePallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MettalicPallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MattePallets[i].GetComponent<ShowPaint>().Ribbon.color = MattePallets[i].GetComponent<ShowPaint>().OwnedColor;
					MettalicPallets[i].GetComponent<ShowPaint>().Ribbon.color = MettalicPallets[i].GetComponent<ShowPaint>().OwnedColor;
				}
				MattePallets[colorIndex].GetComponent<ShowPaint>().myLabel.text = "APPLIED";
				MattePallets[colorIndex].GetComponent<ShowPaint>().Ribbon.color = MattePallets[colorIndex].GetComponent<ShowPaint>().AppliedColor;
			}
			else 
			{
				for (int i=0; i < MettalicPallets.Length; i++)
				{
					MattePallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MettalicPallets[i].GetComponent<ShowPaint>().myLabel.text = "OWNED";
					MattePallets[i].GetComponent<ShowPaint>().Ribbon.color = MattePallets[i].GetComponent<ShowPaint>().OwnedColor;
					MettalicPallets[i].GetComponent<ShowPaint>().Ribbon.color = MettalicPallets[i].GetComponent<ShowPaint>().OwnedColor;
				}
				MettalicPallets[colorIndex].GetComponent<ShowPaint>().myLabel.text = "APPLIED";
				MettalicPallets[colorIndex].GetComponent<ShowPaint>().Ribbon.color = MettalicPallets[colorIndex].GetComponent<ShowPaint>().AppliedColor;
			}
		}
	}
}
