/*
 * On click, plays the button effect and waits a sixth of its clip. It then leaves the mods menu,
 * records atRSpoilerMods on the back button, plays CamToRSpoilerMods and shows the roof spoiler
 * mods panel.
 */
using UnityEngine;
using System.Collections;

public class ShowRSpoilerMods : MonoBehaviour {

	public GameObject ModsMenu;
	
	public GameObject RSpoilerModsMain;
	
	public GameObject ButtonEffect;
	
	public BackButton backButton;

	public virtual IEnumerator OnClick () {
		
		ButtonEffect.SetActive(true);
	
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		ModsMenu.SetActive(false);
		
		backButton.state = myState.atRSpoilerMods;
		
		// Rewinds the camera clip and forces forward speed, so each visit plays the move from the
		// start.
		Camera.main.GetComponent<Animation>()["CamToRSpoilerMods"].normalizedTime = 0;
		
		Camera.main.GetComponent<Animation>()["CamToRSpoilerMods"].speed = 1;
		
		Camera.main.GetComponent<Animation>().Play("CamToRSpoilerMods");
		
		RSpoilerModsMain.SetActive(true);
	}
}
