/*
 * class : WelcomeMission
 * Description : Function to load daytrack for Welcome Mission
 */

using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class WelcomeMission : MonoBehaviour {
	
	public GameObject ButtonEffect;

	/// <summary>
	/// The static GameManager fields describe the race and its rewards, and all of them are set
	/// before the scene load at the end of this method.
	/// </summary>
	public virtual IEnumerator OnClick ()
    {
		GameManager.GameType  = "Welcome";
		GameManager.RaceTitle = "FOR PAUL";
		GameManager.RaceDetail = "PAYBACK";
		GameManager.myBonus  = 3500;
		GameManager.RewardBluePrint = true;
		GameManager.BPDisplayName = "Subaru BRZ";
		GameManager.BPCarName = "BRZ";
		
		CarActivator.PlayerIndex = 0;
		LoadLevel.LevelName = "DayTrack";
		ButtonEffect.SetActive(true);
		// Waiting one sixth of the effect clip lets the press animation show before the Loading
		// scene replaces this one.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length/6);
		SceneManager.LoadScene("Loading", LoadSceneMode.Single);
	}
}
