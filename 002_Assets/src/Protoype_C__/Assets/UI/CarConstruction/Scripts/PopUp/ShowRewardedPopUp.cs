/*
 * On click, plays the button effect, waits a sixth of its ButtonEffect clip (0.1 s for a 0.6 s
 * clip), then opens the rewarded menu.
 */
using UnityEngine;
using System.Collections;

public class ShowRewardedPopUp : MonoBehaviour {
	
	public GameObject RewardedMenu;
	
	public GameObject ButtonEffect;

	public virtual IEnumerator OnClick () {
		
		ButtonEffect.SetActive(true);
	
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		
		RewardedMenu.SetActive(true);
	}
}
