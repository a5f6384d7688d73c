/*
 * Runs the new-car continue button as a coroutine: in reveal mode it closes the new-car panel and
 * shows the reveal, otherwise it moves the camera to the car and only then opens customization.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NewCarContinue : MonoBehaviour
{

	public GameObject CarsMain;
		
	public GameObject NewCarsMain;
	
	public GameObject GarageAlpha;

	public GameObject TopBar;

	public GameObject CarReveal;

	public bool isReveal;

	public GameObject CustomizationMain;
		
	public virtual IEnumerator OnClick()
	{
		if (isReveal) {
			NewCarsMain.GetComponent<AnimSpeed>().ReverseAnim();
			GarageAlpha.SetActive(false);
			CarsMain.SetActive(true);
			TopBar.SetActive(false);
			CarReveal.SetActive(true);
		} else {
			TopBar.SetActive(true);
			// Resetting speed and time makes the clip play forward from its start, even if it was
			// left reversed or part played.
			Camera.main.GetComponent<Animation>()["CamToCar"].speed = 1;
			Camera.main.GetComponent<Animation>()["CamToCar"].normalizedTime = 0;
			Camera.main.GetComponent<Animation>().Play("CamToCar");
			yield return new WaitForSeconds(Camera.main.GetComponent<Animation>()["CamToCar"].length);
			CustomizationMain.SetActive(true);
			CarReveal.SetActive(false);
		}
	}
}
