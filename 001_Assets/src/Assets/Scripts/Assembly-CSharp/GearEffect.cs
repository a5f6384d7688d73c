/*
 * On each gear-button click, plays the first animation in anims on CamTarget on layer 1. It uses
 * the same move and Notclicable conditions as the FF_ShiftGear on this object, capped at maxGear
 * (4) plays by its own counter.
 */
using UnityEngine;

public class GearEffect : MonoBehaviour {
	
	public FF_DragCarController Player;
	public Transform CamTarget;
	private int currentgear;
	public float speed=0.8f;
	public string[] anims;
	private int maxGear =4;
	
	void Awake(){
		Player = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();
	}
	
	void OnClick(){
		
		
		if(Player.move && !gameObject.GetComponent<FF_ShiftGear>().Notclicable && currentgear < maxGear){
			
			CamTarget.GetComponent<Animation>()[anims[0]].layer = 1;
			CamTarget.GetComponent<Animation>()[anims[0]].speed = speed;
			CamTarget.GetComponent<Animation>().Play(anims[0]);
			
			currentgear++;
			
		}
		
	}
	
}
