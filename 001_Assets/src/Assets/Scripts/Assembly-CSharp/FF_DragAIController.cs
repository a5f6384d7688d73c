/*
 * Moves an opponent car in the drag race, with gear caps and shift multipliers copied from the
 * player's FF_DragCarController in Start: one unit slower per gear when the player is set to win,
 * and one unit faster with stronger early and perfect shifts otherwise. EnableControls starts the
 * run and the first gear change. FixedUpdate then accelerates toward the current gear's cap, moves
 * the car and fills PosFill with progress. ChangeGear picks a shift type at random by difficulty,
 * and StopCar switches FixedUpdate to braking until move clears.
 */
using UnityEngine;
using System.Collections;

public class FF_DragAIController : MonoBehaviour
{

	public bool move;
	public bool 	isHandbrake;
	public int CarPR;
	public int MaxPR;
	public float BrakePower;
	public int MaxSpeed;
	public float currentSpeed;
	public float RPM;
	public float RMP_Multiplier;
	public int[] GearSpeed;
	public int currentgear;
	public GameObject[] Wheeles;
	public bool changingGear;
	bool changeNow;
	public GameObject  	Anim;
	public float wheelSpeed=4.5f;
	
	[Space (10)]
	[Header ("Enemy Type")]
	public bool isEasy;
	public bool isMedium;
	public bool isBoss;
	
	[Space (10)]
	[Header ("Fill Calculation")]
	public Transform FinisObj;
	public float distance;
	float totalDistance;
	bool DistanceCheck;
	public float distancePercentage;
	public UISprite PosFill;
	public UISprite GasFill;
	
	[Space (10)]
	[Header ("Car Speed Multiplier")]
	public float Early_multiplier=1.5f;
	public float Perfect_multiplier=8;
	public float late_multiplier=0.5f;
	
	public int MeterUp=30;
	public bool isWin;
	public FF_DragCarController PlayerCar;
	public EnemyMeterScript myMeter;

	void Start(){
		// Unity runs Awake on scene objects before any Start, so this reads GearSpeed and isWin
		// after the player has applied its upgrades. GearSpeed here must be no longer than the
		// player's array. Example: player caps {5, 8} become {4, 7} on a player win and {6, 9}
		// otherwise.
		PlayerCar = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		MeterUp = PlayerCar.MeterUp;
		isWin = PlayerCar.isWin;
		if (isWin) {
			for (int i = 0; i < GearSpeed.Length; i++) {
				GearSpeed [i] = PlayerCar.GearSpeed [i] - 1;
			}
		} else {
				for (int i = 0; i < GearSpeed.Length; i++) {
					GearSpeed [i] = PlayerCar.GearSpeed [i] + 1;
				}

			Early_multiplier = PlayerCar.Early_multiplier + 0.2f;
			Perfect_multiplier = PlayerCar.Perfect_multiplier + 0.5f;
			late_multiplier = PlayerCar.late_multiplier;
		}
	}
	
	void FixedUpdate(){
			
			if(!DistanceCheck){
				// Measured only on the first step, so progress is relative to where the car stood
				// then.
				totalDistance = Vector3.Distance(transform.position,FinisObj.position);
				DistanceCheck = true;
			}
			
			
			if(move){
				if(!isHandbrake){
				distance = Vector3.Distance(transform.position,FinisObj.position);
				// Example: 50 of 200 units left gives 25 percent remaining and a fill of 0.75.
				distancePercentage = (distance/totalDistance)*100;
				PosFill.fillAmount=(100-distancePercentage)/100;
			
			
				// Speed grows by RMP_Multiplier per second up to the current gear's cap and is
				// frozen during a shift. The index needs currentgear of at least 1; EnableControls
				// calls ChangeGear, whose shift raises it, before setting move.
				if(currentSpeed<GearSpeed[currentgear-1] && !changingGear){
					currentSpeed +=(RMP_Multiplier*Time.deltaTime);
					
				}
				// Each physics step moves deltaTime × gear cap × currentSpeed/10, e.g. 0.02 × 8 ×
				// 5/10 = 0.08 units.
				transform.Translate (Vector3.forward * Time.deltaTime*GearSpeed[currentgear-1]*(currentSpeed/10));
				
				
				// changeNow blocks a second automatic shift until ChangingGear finishes, and the
				// gear count stops shifting at GearSpeed.Length.
				if(GasFill.fillAmount>0.72 && !changeNow && currentgear<GearSpeed.Length){
					ChangeGear();
				}
				
			}
			else{
			
			
				// After StopCar the car keeps moving while speed drops by BrakePower per second.
				// Wheel spin falls by 3.5 per second, e.g. from 8 to near zero in about 2.3
				// seconds.
				if(currentSpeed>0.2f && !changingGear){
					currentSpeed -=(BrakePower*Time.deltaTime);
				}
				transform.Translate (Vector3.forward * Time.deltaTime*GearSpeed[currentgear-1]*(currentSpeed/10));
				if(wheelSpeed>0.01){
					wheelSpeed-=3.5f*Time.deltaTime;
					for(int i=0;i<Wheeles.Length;i++){
						Wheeles[i].GetComponent<Animation>()["WheelRotate"].speed = wheelSpeed;					
					}
				}
				if(wheelSpeed<0.03){
					for(int i=0;i<Wheeles.Length;i++){
						Wheeles[i].GetComponent<Animation>().Stop();				
					}
				}
				
				// Below 0.2 the car counts as stopped, and clearing move ends all further
				// FixedUpdate work.
				if(currentSpeed<0.2f){
					move=false;
					for(int i=0;i<Wheeles.Length;i++){
						Wheeles[i].GetComponent<Animation>().Stop();				
					}
				}
				
				
				
				
				
				
				
			}
			}
		}
		
void EnableControls(){
			
			if(isWin){
				// Example with MeterUp 30 copied from the player: 27 when the player is set to
				// win, 38 otherwise.
				MeterUp = MeterUp-3;
				
			}else{
				MeterUp = MeterUp+8;
			}
			ChangeGear();

			
			myMeter.StarterLaunched ();
			move= true;
			for(int i=0;i<Wheeles.Length;i++){
				Wheeles[i].GetComponent<Animation>()["WheelRotate"].speed = wheelSpeed;
				Wheeles[i].GetComponent<Animation>().Play("WheelRotate");				
			}	

}
public void EarlyShift(){

			StartCoroutine (ChangingGear ());
			currentgear++;
			RMP_Multiplier = Early_multiplier;

}

public void PerfectShift(){
			StartCoroutine (ChangingGear ());
			currentgear++;
			RMP_Multiplier = Perfect_multiplier;

}

public void LateShift(){
	StartCoroutine (ChangingGear ());
	currentgear++;
	RMP_Multiplier = late_multiplier;
	
}
public void ChangeGear(){
		changeNow = true;
		// Integer Random.Range excludes 15, so there are 15 equally likely values. Easy gives
		// perfect 3/15, late 4/15 and early 8/15 of the time; medium gives early 4/15 and perfect
		// 11/15; boss is always perfect.
		int randm = Random.Range (0, 15);
		if (isEasy) {
				if (randm == 3 || randm == 7 || randm == 10) {
					PerfectShift ();
				} else if (randm == 1 || randm == 4 || randm == 9 || randm == 13) {
						LateShift ();
				} else {
						EarlyShift ();
				}		
		} else if (isMedium) {
				if (randm == 3 || randm == 7 || randm == 10 || randm == 12) {
					EarlyShift ();
				} else {
					PerfectShift ();
				}
		} else if (isBoss) {
	
					PerfectShift ();
				
		}

		// A shift that lands on gear 1 is not reported to the meter.
		if (currentgear > 1) {
			myMeter.ShiftNow (currentgear);
		}
}

public IEnumerator ChangingGear(){
		
		changingGear = true;
		wheelSpeed = 8;
		// StartCoroutine runs this part before the caller's currentgear++. This test therefore
		// sees the gear being left, and shifting out of gear 0 or 1 plays no CarShift animation.
		if(currentgear > 1){
			Anim.GetComponent<Animation>()["CarShift"].speed = 4.5f;
			Anim.GetComponent<Animation>().Play("CarShift");
		}
		yield return new WaitForSeconds(0.8f);
		// Clearing changeNow lets the GasFill check in FixedUpdate start the next shift.
		changingGear = false;
		changeNow = false;
	}


	public void StopCar(){
	// move stays true, so FixedUpdate switches to its braking branch.
	isHandbrake = true;
	Anim.GetComponent<Animation>()["CarBrake"].speed = 0.25f;
	Anim.GetComponent<Animation>().Play("CarBrake");
}

}
