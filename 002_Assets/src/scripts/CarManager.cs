/*
 * Shows exactly one car model by deactivating every entry in Cars and then activating the one at
 * CarIndex; HideCar only deactivates them all.
 */
using UnityEngine;

[System.Serializable]
public class CarManager : MonoBehaviour {

	public GameObject[] Cars;
	public int CarIndex;
	public string[] CarNames;
	public virtual void ShowCar(){
		for(int x = 0; x < Cars.Length; x++){
			Cars[x].SetActive(false);
		}
		Cars[CarIndex].SetActive(true);
	}
	public virtual void HideCar(){
		for(int x = 0; x < Cars.Length; x++){
			Cars[x].SetActive(false);
		}
	}

}
