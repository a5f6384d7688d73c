/*
 * After waiting a sixth of the ButtonEffect clip's length, closes the mods menu and sets the back
 * button to the headlight mods state. It then replays the CamToHeadlightMods camera move from its
 * start at normal speed and opens the headlight mods panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowHeadlightMods : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		ModsMenu.SetActive(false);
		backButton.state = myState.atHeadlightMods;
		Camera.main.GetComponent<Animation>()["CamToHeadlightMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToHeadlightMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToHeadlightMods");
		HeadlightModsMain.SetActive(true);
	}

	public GameObject ModsMenu;

	public GameObject HeadlightModsMain;

	public GameObject ButtonEffect;

	public BackButton backButton;
}
