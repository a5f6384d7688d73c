/*
 * Runs the player's car in the drag race. Awake loads the car's saved upgrade levels and rating.
 * CheckWin adds the upgrades into gear caps and shift multipliers, then sets isWin by comparing
 * ratings. While move is set, FixedUpdate accelerates, moves the car and reports progress. Shift
 * methods raise currentgear and set the acceleration rate, ChangingGear pauses acceleration for
 * 0.8 seconds, and NosStarted multiplies acceleration until the boost decays to 1. StopCar engages
 * braking until move clears.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;


public class FF_DragCarController : MonoBehaviour
{
		
		public string CarName;
		public int StockPR;
		public int CarPR;
		public bool isWin;
		public bool move;
		public bool	isHandbrake;
		public float BrakePower;
		public int MaxSpeed;
		public float currentSpeed;
		public float RPM;
		public float RMP_Multiplier;
		public int[] GearSpeed;
		public int currentgear;
		public GameObject[] Wheeles;
		public bool changingGear;
		public GameObject  	Anim;
		public GameObject SpeedFx;
		bool showFx;
		
		[Space (10)]
		[Header("Fill Calculation")]
		public Transform FinisObj;
		public float distance;
		float totalDistance;
		bool DistanceCheck;
		public float distancePercentage;
		public UILabel PercentageLabel;
		private int percent;
		public UISprite PosFill;
		
		[Space (10)]
		[Header ("Nos Calculations")]
		public float[] Nos_Multiplier;
		public int NosLevel;
		public bool  NosStarted;
		public GameObject[] Exhausts;
		public GameObject[] NosEffect;
		public int SelectedNos;
		public AudioSource TireScreech;
		
		private int EngineLvl;
		private int GearLvl;
		public int EnemyPR;
		private float wheelSpeed=4.5f;
		
		[Space (10)]
		[Header ("Car Speed Multiplier")]
		public float Early_multiplier=1.5f;
		public float Perfect_multiplier=8;
		public float late_multiplier=0.5f;
		public float NosSpeed=3.2f;
		public float NosValue=1;
		public int MeterUp=30;

void Awake () {
		
		// Keys combine CarName with a suffix, so each car keeps its own upgrade levels.
		EngineLvl = ObscuredPrefs.GetInt (CarName + "EngineLvl");
		GearLvl = ObscuredPrefs.GetInt (CarName + "GearLvl");
		NosLevel = ObscuredPrefs.GetInt (CarName + "NitroLvl");
		
		CarPR = ObscuredPrefs.GetInt (CarName+"CarPR");
		
		// A stored rating of 0 counts as unset and falls back to StockPR.
		if(CarPR==0){
			CarPR = StockPR;		
		}
		
		EnemyPR =GameManager.EnemyPR;
		
		CheckWin();
		
		// If several exhausts are active, the last one wins; if none is active, SelectedNos keeps
		// its inspector value.
		for(int i=0;i<Exhausts.Length;i++){
			
			if(Exhausts[i].activeSelf){
				SelectedNos=i;
			}
		}
		   
}
	/// <summary>
	/// Adds in place to every gear cap and to the perfect and early multipliers, so each call
	/// stacks on the current values; Awake calls it once. Example: engine 2 and gear 1 turn caps
	/// {5, 8} into {8, 11}, Perfect 8 into 8.3 and Early 1.5 into 1.9.
	/// </summary>
	public bool CheckWin(){
		
		
		if(EngineLvl==1){
			for(int i=0;i<GearSpeed.Length;i++){
				GearSpeed[i]=GearSpeed[i]+1;
			}
			Perfect_multiplier= Perfect_multiplier+0.1f;
			Early_multiplier= Early_multiplier+0.2f;
		}else if(EngineLvl==2){
			for(int i=0;i<GearSpeed.Length;i++){
				GearSpeed[i]=GearSpeed[i]+2;
			}
			Perfect_multiplier= Perfect_multiplier+0.2f;
			Early_multiplier= Early_multiplier+0.2f;
		}
		
		if(GearLvl==1){
			for(int i=0;i<GearSpeed.Length;i++){
				GearSpeed[i]=GearSpeed[i]+1;
			}
			Perfect_multiplier= Perfect_multiplier+0.1f;
			Early_multiplier= Early_multiplier+0.2f;
		}else if(GearLvl==2){
			for(int i=0;i<GearSpeed.Length;i++){
				GearSpeed[i]=GearSpeed[i]+2;
			}
			Perfect_multiplier= Perfect_multiplier+0.2f;
			Early_multiplier= Early_multiplier+0.2f;
		}
		
		// Equal ratings count as a player win.
		isWin = CarPR>=EnemyPR;
		
		return isWin;
	}
	
void FixedUpdate(){
			
			if(!DistanceCheck){
				totalDistance = Vector3.Distance(transform.position,FinisObj.position);
				DistanceCheck = true;
			}
			
			
			if(move){
				if(!isHandbrake){
				
					// The boost is Nos_Multiplier[NosLevel], decremented in place by NosSpeed per
					// second; e.g. 2.0 at 3.2 per second reaches 1 in about 0.31 seconds. Once
					// spent, the entry stays at or below 1, so a later boost at the same level
					// ends on its first step.
					if(NosStarted){
						if(Nos_Multiplier[NosLevel]>1){
							NosEffect[SelectedNos].SetActive(true);
							NosValue = Nos_Multiplier[NosLevel];
							Nos_Multiplier[NosLevel]-=(NosSpeed*Time.deltaTime);
							
						}else{
							
							NosStarted=false;
							for(int i=0;i<NosEffect.Length ;i++){
									NosEffect[i].SetActive(false);
							}
							// This value can sit just under 1 for one step; the next step, with
							// NosStarted false, resets NosValue to 1.
							NosValue = Nos_Multiplier[NosLevel];
							
						}
					}else{
					for(int i=0;i<NosEffect.Length ;i++){
							NosEffect[i].SetActive(false);
					}
						NosValue=1;
					}
					
				distance = Vector3.Distance(transform.position,FinisObj.position);
				distancePercentage = (distance/totalDistance)*100;
				PosFill.fillAmount=(100-distancePercentage)/100;
				// The remaining share is truncated before subtracting, e.g. 37.8 percent left
				// shows 63.
				percent = 100 - (int)distancePercentage;
				PercentageLabel.text= percent.ToString();
					
				// Acceleration is RMP_Multiplier per second times the NOS factor, capped at the
				// current gear's cap and paused during a shift.
				if(currentSpeed<GearSpeed[currentgear-1] && !changingGear){	
					currentSpeed +=(RMP_Multiplier*Time.deltaTime)*NosValue;
				}
				// showFx makes the speed effect switch on only the first time speed passes 10.
				if(currentSpeed>10 && !showFx){
					SpeedFx.SetActive(true);
					showFx = true;
				}
					transform.Translate (Vector3.forward * Time.deltaTime*GearSpeed[currentgear-1]*(currentSpeed/10));
			}
			else{
			
			
				// After StopCar, speed falls by BrakePower per second while the car keeps moving
				// at the scaled rate, and wheel spin slows by 3.5 per second.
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
				// Wheels stop on speed below 0.2, not on wheel spin, and move clears at the same
				// threshold.
				if(currentSpeed<0.2){
					for(int i=0;i<Wheeles.Length;i++){
						Wheeles[i].GetComponent<Animation>().Stop();				
					}
				}
				
				if(currentSpeed<0.2f){
					move=false;
				}
				
				
				
				
				
			
			
			
			}
			}
		}
		
void EnableControls(){
	
			// Setting gear 1 before move keeps the GearSpeed index at 0 on the first step.
			currentgear=1;
			move= true;
		TireScreech.Play();
			for(int i=0;i<Wheeles.Length;i++){
				Wheeles[i].GetComponent<Animation>()["WheelRotate"].speed = wheelSpeed;
				Wheeles[i].GetComponent<Animation>().Play("WheelRotate");				
			}	

}

IEnumerator GearEffects(){
		for(int i=0;i<NosEffect.Length ;i++){
			NosEffect[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(1.1f);
		
		for(int i=0;i<NosEffect.Length ;i++){
				NosEffect[i].SetActive(false);
		}
}
/// <summary>
/// The shift types differ only in the rate left in RMP_Multiplier. None checks the top gear, so a
/// shift past GearSpeed.Length leaves FixedUpdate indexing out of range.
/// </summary>
public void EarlyShift(){
			
			StartCoroutine (ChangingGear ());
			currentgear++;
			RMP_Multiplier = Early_multiplier;
			GetComponent<AudioSource> ().Play ();
			StartCoroutine (GearEffects ());
			
}

public void PerfectShift(){
			StartCoroutine (ChangingGear ());
			currentgear++;
			RMP_Multiplier = Perfect_multiplier;
			GetComponent<AudioSource> ().Play ();
			StartCoroutine (GearEffects ());
}

public void LateShift(){
	StartCoroutine (ChangingGear ());
	currentgear++;
	RMP_Multiplier = late_multiplier;
	GetComponent<AudioSource> ().Play ();
	StartCoroutine (GearEffects ());
	
}

public IEnumerator ChangingGear(){
		
		changingGear = true;
		wheelSpeed = 8;
		// This part runs before the caller's currentgear++, so the test sees the gear being left,
		// and shifting out of gear 1 plays no CarShift animation.
		if(currentgear > 1){
			Anim.GetComponent<Animation>()["CarShift"].speed = 4.5f;
			Anim.GetComponent<Animation>().Play("CarShift");
		}
		yield return new WaitForSeconds(0.8f);
		changingGear = false;	
		
	}


	public void StopCar(){
	// move stays set, so FixedUpdate moves to its braking branch.
	isHandbrake = true;
	
	SpeedFx.SetActive (false);
	Anim.GetComponent<Animation>()["CarBrake"].speed = 0.35f;
	Anim.GetComponent<Animation>().Play("CarBrake");
		
}

}
