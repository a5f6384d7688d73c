/*
 * Coroutine click handler that runs the button effect and waits a sixth of that clip's length. It
 * then hides the mods menu, sets atScoopMods on the back button, moves the camera with
 * CamToScoopMods and shows the scoop mods panel.
 */
using UnityEngine;
using System.Collections;

public class ShowScoopMods : MonoBehaviour {

	public GameObject ModsMenu;
	
	public GameObject ScoopModsMain;
	
	public GameObject ButtonEffect;
	
	public BackButton backButton;

	public virtual IEnumerator OnClick () {
		
		ButtonEffect.SetActive(true);
	
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		ModsMenu.SetActive(false);
		
		backButton.state = myState.atScoopMods;
		
		// Time 0 and speed 1 make the clip play forward from its first frame whatever its earlier
		// state.
		Camera.main.GetComponent<Animation>()["CamToScoopMods"].normalizedTime = 0;
		
		Camera.main.GetComponent<Animation>()["CamToScoopMods"].speed = 1;
		
		Camera.main.GetComponent<Animation>().Play("CamToScoopMods");
		
		ScoopModsMain.SetActive(true);
	}
}
