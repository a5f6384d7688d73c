/*
 * Click coroutine: plays the button effect and waits a sixth of its clip. It then sets the back
 * button to atSettings, reverses the current menu's animation through AnimSpeed, plays
 * CamFOV_Garage when isCamFov is set, and shows the settings menu.
 */
using UnityEngine;
using System.Collections;

public class ShowSettings : MonoBehaviour {

	public GameObject MyMenu;
	
	public GameObject NextMenu;
	
	public bool isCamFov;
	
	public BackButton backButton;
	
	public GameObject ButtonEffect;

	public virtual IEnumerator OnClick () {
		
		ButtonEffect.SetActive(true);
	
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		backButton.state = myState.atSettings;
		
		MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
		
		if(isCamFov)
		{
			Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
		}
		
		NextMenu.SetActive(true);
	}
}
