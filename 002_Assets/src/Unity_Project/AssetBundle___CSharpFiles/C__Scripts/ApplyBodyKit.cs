/*
 * On click, applies body kit BodyKitIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyBodyKit : MonoBehaviour
{
	public CarManager carManager;
	public int BodyKitIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyBodyKit(BodyKitIndex);
	}
}
