/*
 * On click, plays the button effect and waits a sixth of its "ButtonEffect" clip (a 0.6 s clip
 * waits 0.1 s). It then swaps the mods menu for the body kit mods panel, records the back button
 * state and plays the camera move from its start at normal speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowBodyKitMods : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atBodyKitMods;
		Camera.main.GetComponent<Animation>()["CamToBodyKitMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToBodyKitMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToBodyKitMods");
		BodyKitModsMain.SetActive(true);
	}

	public GameObject ModsMenu;

	public GameObject BodyKitModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;
}
