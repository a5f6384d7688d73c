/*
 * Handles the player's shift button. Each click while the car moves and the button is clickable
 * advances currentGear, up to MaxGears, and reports it to the meter. The collider is then disabled
 * for shiftDelay seconds, so a quick second click does not register.
 */
using UnityEngine;
using System.Collections;

public class FF_ShiftGear : MonoBehaviour {
	
	public int currentGear;
	public MeterScript myMeter;
	public float shiftDelay;
	public int MaxGears;
	public FF_DragCarController Player;
	public bool Notclicable;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
	}

	void OnClick(){
		if(Player.move && !Notclicable && currentGear < MaxGears){

			currentGear++;
			myMeter.ShiftNow (currentGear);
			StartCoroutine(ChangeGear());
		
		}
	}
	
	
	IEnumerator ChangeGear(){
		GetComponent<BoxCollider>().enabled=false;
		yield return new WaitForSeconds(shiftDelay);
		GetComponent<BoxCollider>().enabled=true;
	
	}
}
