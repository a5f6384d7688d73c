/*
 * Reveals a black market card. After part of the button effect, it claims the common or rare
 * supply at myIndex and hides itself. OnEnable makes it claimable again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlipCard : MonoBehaviour {
	public int myIndex;
	public BlackMarketManager blackMarketManager;
	public GameObject ButtonEffect;
	public bool isFlipable;
	public bool isRare;

	public void OnEnable(){
		isFlipable = true;
	}

	public IEnumerator OnClick (){
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
		if(isFlipable){
			if(!isRare){
				blackMarketManager.GetCommonSupply(myIndex);	
			}else {
				blackMarketManager.GetRareSupply(myIndex);
			}
			this.gameObject.SetActive(false);
		}
	}
}
