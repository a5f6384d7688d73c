/*
 * After the button-effect delay, sets the back button to the garage state, or to the from-story
 * garage state when FromStory is set, and passes FromStory along. It then blocks car selection
 * clicks, reverses the current menu's animation, plays the garage FOV clip if isCamFov is set, and
 * opens the next menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowGarage : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		if (FromStory)
		{
			backButton.state = myState.atGarageFromStory;
			backButton.FromStory = FromStory;
		}
		else
		{
			backButton.state = myState.atGarage;
			backButton.FromStory = FromStory;
		}
		carSelect.isClickable = false;
		MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
		if (isCamFov)
		{
			Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
		}
		NextMenu.SetActive(true);
	}

	public GameObject MyMenu;

	public GameObject NextMenu;

	public bool isCamFov;

	public BackButton backButton;

	public bool FromStory;

	public GameObject ButtonEffect;

	public SelectCar carSelect;
}
