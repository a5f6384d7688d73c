/*
 * After a delay of one sixth of the ButtonEffect clip, hides the mods menu and sets the back
 * button to the hood mods state. It then restarts the CamToHoodMods camera move forward from its
 * beginning and shows the hood mods panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowHoodMods : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atHoodMods;
		Camera.main.GetComponent<Animation>()["CamToHoodMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToHoodMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToHoodMods");
		HoodModsMain.SetActive(true);
	}

	public GameObject ModsMenu;

	public GameObject HoodModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;
}
