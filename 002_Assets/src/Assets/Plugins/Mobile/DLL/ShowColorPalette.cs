/*
 * After the button-effect delay, moves the camera to the rim or body paint view depending on isRim
 * and records the matching back button state. It then shows the color palette and hides the color
 * type buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowColorPalette : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		if (isRim)
		{
			// Rewinding to the start and forcing speed 1 makes the clip play forward from the
			// beginning, whatever time or speed it was left with.
			Camera.main.GetComponent<Animation>()["CamToRimPaint"].normalizedTime = 0f;
			Camera.main.GetComponent<Animation>()["CamToRimPaint"].speed = 1f;
			Camera.main.GetComponent<Animation>().Play("CamToRimPaint");
			backButton.state = myState.atRimPaint;
		}
		else
		{
			Camera.main.GetComponent<Animation>()["CamToBodyPaint"].normalizedTime = 0f;
			Camera.main.GetComponent<Animation>()["CamToBodyPaint"].speed = 1f;
			Camera.main.GetComponent<Animation>().Play("CamToBodyPaint");
			backButton.state = myState.atBodyPaint;
		}
		ColorPalette.SetActive(true);
		ColorButtons.SetActive(false);
	}

	public GameObject ColorPalette;

	public GameObject ColorButtons;

	public bool isRim;

	public GameObject ButtonEffect;

	public BackButton backButton;
}
