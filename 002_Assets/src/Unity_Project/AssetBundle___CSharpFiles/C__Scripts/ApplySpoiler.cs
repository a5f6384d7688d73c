/*
 * On click, applies spoiler SpoilerIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplySpoiler : MonoBehaviour
{   
	public CarManager carManager;
	public int SpoilerIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplySpoiler(SpoilerIndex);
	}
}
