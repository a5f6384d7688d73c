/*
 * On click, hides the customization menu and sets the back-button state to the upgrades screen. It
 * then plays the camera move to upgrades from its start and shows the upgrades menu.
 */
using UnityEngine;
using System.Collections;

public class ShowUpgrades : MonoBehaviour {
	public GameObject CustomizationMain;
	public GameObject UpgradesMain;
	public GameObject ButtonEffect;
	public BackButton backButton;
	
	public virtual IEnumerator OnClick ()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		CustomizationMain.SetActive(false);
		backButton.state = myState.atUpgrades;
		// Setting normalizedTime to 0 and speed to 1 makes the clip run forward from its first
		// frame, even if it was last stopped midway or played in reverse.
		Camera.main.GetComponent<Animation>()["CamToUpgrades"].normalizedTime = 0;
		Camera.main.GetComponent<Animation>()["CamToUpgrades"].speed = 1;
		Camera.main.GetComponent<Animation>().Play("CamToUpgrades");
		
		UpgradesMain.SetActive(true);
	}
}
