/*
 * On click, waits a sixth of the ButtonEffect clip after starting it. It then closes the mods
 * menu, sets the back button to atSpoilerMods, plays the CamToSpoilerMods camera move and opens
 * the spoiler mods panel.
 */
using UnityEngine;
using System.Collections;

public class ShowSpoilerMods : MonoBehaviour {

	public GameObject ModsMenu;
	
	public GameObject SpoilerModsMain;
	
	public GameObject ButtonEffect;
	
	public BackButton backButton;

	public virtual IEnumerator OnClick () {
		
		ButtonEffect.SetActive(true);
	
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		ModsMenu.SetActive(false);
		
		backButton.state = myState.atSpoilerMods;
		
		// Resetting normalized time and speed means the camera clip always runs forward from the
		// start.
		Camera.main.GetComponent<Animation>()["CamToSpoilerMods"].normalizedTime = 0;
		
		Camera.main.GetComponent<Animation>()["CamToSpoilerMods"].speed = 1;
		
		Camera.main.GetComponent<Animation>().Play("CamToSpoilerMods");
		
		SpoilerModsMain.SetActive(true);
	}
}
