/*
 * On click, applies rim RimIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyRim : MonoBehaviour
{
	public CarManager carManager;
	public int RimIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRim(RimIndex);
	}
}
