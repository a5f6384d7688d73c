/*
 * After the button-effect delay, sets the back button to the multiplayer main state and plays the
 * current menu's animation backward. It then plays the garage FOV camera clip when isCamFov is
 * set, and opens the next menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowMultiplayer : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		backButton.state = myState.atMultiplayerMain;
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

	public GameObject ButtonEffect;
}
