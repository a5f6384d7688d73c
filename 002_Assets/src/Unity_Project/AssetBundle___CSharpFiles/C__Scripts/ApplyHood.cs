/*
 * On click, applies hood HoodIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyHood : MonoBehaviour
{   
	public CarManager carManager;
	public int HoodIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyHood(HoodIndex);
	}
}
