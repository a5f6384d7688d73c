/*
 * On click, applies headlight HeadlightIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyHeadlight : MonoBehaviour
{   
	public CarManager carManager;
	public int HeadlightIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyHeadlight(HeadlightIndex);
	}
}
