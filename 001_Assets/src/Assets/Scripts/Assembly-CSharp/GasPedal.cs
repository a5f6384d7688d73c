/*
 * Connects the gas pedal to the meter and the car's CarStart animation. Pressing sets padelShift
 * and isAccel and plays CarStart forward. Releasing clears them, along with isTriggered, and plays
 * CarStart backward. FakeStart, begun in Start, holds the pedal flags for 0.2 seconds, so the
 * meter sees one short press at load.
 */
using UnityEngine;
using System.Collections;

public class GasPedal : MonoBehaviour {
	private bool pressing;
	public MeterScript myMeter;
	private bool once;
	public FF_DragCarController Player;
	
	
	// Use this for initialization
	void Start () {
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		StartCoroutine (FakeStart ());
	}
	
	void OnPress(bool isPressed){
		if (isPressed) {
			if(!once){
				once = true;
			}
			myMeter.padelShift = true;
		myMeter.isAccel =true;
			Player.Anim.GetComponent<Animation>()["CarStart"].speed = 3;
			Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = Player.Anim.GetComponent<Animation>()["CarStart"].time;
			Player.Anim.GetComponent<Animation>().Play("CarStart");
		}else {
			myMeter.isTriggered =false;
			myMeter.padelShift = false;
			myMeter.isAccel =false;
			Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = 1;
			// Negative speed from normalizedTime 1 plays the clip in reverse from its last frame.
			Player.Anim.GetComponent<Animation>()["CarStart"].speed = -3;
			Player.Anim.GetComponent<Animation>().Play("CarStart");
			
		}
	}
	
	void NoPress(){
		pressing = false;
		
	}
	
	
	IEnumerator FakeStart(){
		myMeter.padelShift = true;
		myMeter.isAccel = true;
		yield return new WaitForSeconds(0.2f);
		myMeter.padelShift = false;
		myMeter.isAccel = false;
		myMeter.isTriggered = false;
	}
}
