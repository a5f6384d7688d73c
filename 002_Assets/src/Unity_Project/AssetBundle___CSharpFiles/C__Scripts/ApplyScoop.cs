/*
 * On click, applies scoop ScoopIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyScoop : MonoBehaviour
{
	public CarManager carManager;
	public int ScoopIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyScoop(ScoopIndex);
	}
}
