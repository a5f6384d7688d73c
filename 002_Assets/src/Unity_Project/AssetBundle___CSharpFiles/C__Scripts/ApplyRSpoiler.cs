/*
 * On click, applies rear spoiler RSpoilerIndex to the car at carManager's CarIndex.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ApplyRSpoiler : MonoBehaviour
{
	public CarManager carManager;
	public int RSpoilerIndex;
	
	public virtual void OnClick()
	{
		carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ApplyRSpoiler(RSpoilerIndex);
	}
}
