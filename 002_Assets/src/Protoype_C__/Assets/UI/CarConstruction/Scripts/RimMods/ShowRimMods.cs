/*
 * Click coroutine: plays the button effect and waits a sixth of its clip. It then closes the mods
 * menu, sets the back button to atRimMods, runs the CamToRimMods camera clip and opens the rim
 * mods panel.
 */
using UnityEngine;
using System.Collections;

public class ShowRimMods : MonoBehaviour {

	public GameObject ModsMenu;
	
	public GameObject RimModsMain;
	
	public GameObject ButtonEffect;
	
	public BackButton backButton;

	public virtual IEnumerator OnClick () {
	
		ButtonEffect.SetActive(true);
	
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		ModsMenu.SetActive(false);
		
		backButton.state = myState.atRimMods;
		
		// Setting time to 0 and speed to 1 makes Play run the clip forward from its start,
		// wherever an earlier playback left that state.
		Camera.main.GetComponent<Animation>()["CamToRimMods"].normalizedTime = 0;
		
		Camera.main.GetComponent<Animation>()["CamToRimMods"].speed = 1;
		
		Camera.main.GetComponent<Animation>().Play("CamToRimMods");
		
		RimModsMain.SetActive(true);
	}
}
