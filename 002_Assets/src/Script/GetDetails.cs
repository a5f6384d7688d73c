/*
 * Fills the pre-race panel from GameManager's race title and detail on each enable. For
 * Multiplayer, it also shows a ready prompt and updates it after two seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GetDetails : MonoBehaviour {
	public UILabel TitleLabel;
	public UILabel DetailLabel;
	public UILabel ButtonLabel;
	public UILabel PlayerReady_Label;
	public void OnEnable(){
		TitleLabel.text = GameManager.RaceTitle;
		DetailLabel.text = GameManager.RaceDetail;
		StartCoroutine(MultiTest());
	}
	
	public IEnumerator MultiTest (){
		if(GameManager.GameType == "Multiplayer"){
			PlayerReady_Label.gameObject.SetActive(true);
			ButtonLabel.text = "READY";
			yield return new WaitForSeconds(2);
			PlayerReady_Label.text = "Other Player Ready";
		}
	}
}
