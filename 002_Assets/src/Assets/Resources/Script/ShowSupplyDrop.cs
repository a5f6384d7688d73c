/*
 * On click, plays the button effect and waits a sixth of its clip. It then records which supply
 * drop the black market should show, sets the back-button state and reverses this menu's
 * animation. It can also play the garage camera zoom, then opens the next menu.
 */
using UnityEngine;
using System.Collections;

public class ShowSupplyDrop : MonoBehaviour {

	public GameObject MyMenu;
	public GameObject NextMenu;
	public bool isCamFov;
		
	public BackButton backButton;
	public GameObject ButtonEffect;
	public BlackMarketManager blackMarketManager;

	public int myDropIndex;

	public virtual IEnumerator OnClick () {
		ButtonEffect.SetActive(true);
		// The wait is one sixth of the ButtonEffect clip, so a 0.6 s clip gives a 0.1 s pause
		// before the menus swap.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		blackMarketManager.SupplyToShow = myDropIndex;
		backButton.state = myState.atBlackMarketSub;
		MyMenu.GetComponent<AnimSpeed>().ReverseAnim();
		if (isCamFov)
				Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
		NextMenu.SetActive(true);
	}
}
