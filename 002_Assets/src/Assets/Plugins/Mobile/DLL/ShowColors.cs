/*
 * After a pause of one sixth of the ButtonEffect clip, hides the main customization menu, sets the
 * back button to the color type state, plays the CamToPaint camera move from its start and shows
 * the colors menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowColors : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		CustomizationMain.SetActive(false);
		backButton.state = myState.atColorType;
		Camera.main.GetComponent<Animation>()["CamToPaint"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToPaint"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToPaint");
		ColorsMain.SetActive(true);
	}

	public GameObject CustomizationMain;

	public GameObject ColorsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;
}
