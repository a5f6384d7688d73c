/*
 * Opens the tuning popup in place of the upgrade tiles when clicked, unless the Maxed object is
 * active; then only the button effect plays.
 */
using UnityEngine;
using System.Collections;

public class ShowTuning : MonoBehaviour {
	public GameObject TilesMain;
	public GameObject myPopUp;
	public GameObject ButtonEffect;
	public BackButton backButton;
	public GameObject Maxed;
	public bool isMaxed;
	
	public virtual void  OnEnable (){
		if (Maxed.activeSelf)
			isMaxed = true;
	}
	
	public virtual IEnumerator OnClick ()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		// Maxed is read at click time, so it still blocks the popup if it turned on after this
		// object was enabled.
		if (!Maxed.activeSelf)
		{
			backButton.state = myState.atUpgradesSub;
			myPopUp.SetActive(true);
			TilesMain.SetActive(false);
		}
	}
	
}
