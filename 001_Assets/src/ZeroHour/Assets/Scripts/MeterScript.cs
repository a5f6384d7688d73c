/*
 * Runs a drag-race tachometer: each frame Update drives the needle and the GasFill bar from one
 * angle, RPMNeedleRotation, and colors the bar by the shift zone it is in. Before launch the angle
 * rises at MeterStartSpeed while isAccel and padelShift are both set. After StarterLaunched it
 * moves at MeterSpeed, which the ShiftGears coroutine resets on every gear change. StarterLaunched
 * and ShiftNow grade the shift from the bar's current color as early, perfect or late, report it
 * to FF_DragCarController and send points to ScoreManager with the AddCops message.
 */
using UnityEngine;
using System.Collections;

public class MeterScript : MonoBehaviour {

	public float MeterSpeed = 0.7f;

	public bool isAccel;

	public UISprite GasFill;



	public Transform Needle;

	public float RPMNeedleRotation;

	private float ShiftUp ;


	private float MeterStartSpeed = 130f;

	private float MeterDownSpeed = 70f;
	public float MeterUpSpeed = 70f;

	private float shiftDown = 0.18f;

	public bool launched;

	public int currentGear;

	public bool isTriggered;

	public UILabel GearLabel;

	public float shiftDelay = 0.4f;

	public bool changingGear;

	public bool padelShift;

	private FF_DragCarController Player;

	/// <summary>
	/// Indexed 0 early, 1 perfect, 2 late; ShiftUI follows the same order, and both arrays need at
	/// least three entries.
	/// </summary>
	public Color[] FillColors;

	public GameObject[] ShiftUI;

	public bool RaceEnded;

	private bool gearsEnd;

	public GameObject GearButton;

	public GameObject NOS_Button;

	public GameObject Launch_Zone;
	public GameObject End_Zone;

	public UISprite Top_Glow;

	public float NosMultiplier = 0.5F;

	public GameObject HandbrakeGlow;

	/// <summary>
	/// Fill gained per degree of needle: fill = 0.2 + angle * fill_diff. An angle of 0 gives 0.2,
	/// and the 0.79 cap is reached near 170 degrees.
	/// </summary>
	public float fill_diff = 0.003475f;

	public UILabel Timer;

	public GameObject ScoreManager;

	// Use this for initialization
	private void Start () {
		// Needs an object tagged Player that carries FF_DragCarController; its values replace the
		// inspector values of both speeds.
		Player = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();
		MeterUpSpeed = Player.MeterUp;
		MeterStartSpeed = Player.MaxSpeed;
	}
	
	// Update is called once per frame
	private void Update () {
		
		// Runs once on reaching fifth gear; gearsEnd keeps it from repeating every frame.
		if(currentGear == 5 && !gearsEnd){
			GearButton.SetActive(false);
			GearButton.GetComponent<FF_ShiftGear>().Notclicable = true;
			gearsEnd = true;
		}

		if(!launched){
			if(isAccel && padelShift){
				if(GasFill.fillAmount < 0.790 ){
					// Near the 0.79 cap, Triggered briefly drops isAccel and flashes
					// HandbrakeGlow, giving a limiter bounce. It is started again on every frame
					// that the bar sits in this band.
					if(GasFill.fillAmount > 0.786 && GasFill.fillAmount < 0.790 && padelShift){
						isTriggered = true;
						StartCoroutine("Triggered");
					}
					
					RPMNeedleRotation += MeterStartSpeed * Time.deltaTime;
					Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x,Needle.transform.eulerAngles.y ,-RPMNeedleRotation);
					GasFill.fillAmount = 0.2f + RPMNeedleRotation*fill_diff;
				}
			}
			else{
				if(GasFill.fillAmount > 0.2){
					isTriggered = false;
					RPMNeedleRotation -= MeterDownSpeed * Time.deltaTime;
					Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x,Needle.transform.eulerAngles.y ,-RPMNeedleRotation);
					GasFill.fillAmount = 0.2f + RPMNeedleRotation*fill_diff;
				}

			}
			// Pre-launch zones are early from 0.513 to 0.535, perfect up to 0.574, and late above
			// that. A value exactly on 0.535 or 0.574 matches no band. Below the bands only the
			// glow is hidden, and GasFill keeps its last color, which is what the grading reads.
			if(GasFill.fillAmount > 0.513f && GasFill.fillAmount < 0.535f){
				Top_Glow.gameObject.SetActive(true);
				GasFill.color = FillColors[0];
				Top_Glow.color = FillColors[0];
			} else if(GasFill.fillAmount > 0.535f && GasFill.fillAmount < 0.574f){
				GasFill.color = FillColors[1];
				Top_Glow.color = FillColors[1];
			} else if(GasFill.fillAmount > 0.574f){
				GasFill.color = FillColors[2];
				Top_Glow.color = FillColors[2];
			} else{
				Top_Glow.gameObject.SetActive(false);
			}
		}
		else if(launched){
			// While changingGear is set, the else branch runs, so the needle drops at whatever
			// MeterSpeed ShiftGears chose for the shift.
			if(isAccel && !changingGear && !RaceEnded){
				if(GasFill.fillAmount < 0.790){
					if(GasFill.fillAmount > 0.786 && GasFill.fillAmount < 0.790 && !RaceEnded){
						isTriggered = true;
						StartCoroutine("Triggered");
					} 
					RPMNeedleRotation += MeterSpeed * Time.deltaTime;
					Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x,Needle.transform.eulerAngles.y ,-RPMNeedleRotation);
					GasFill.fillAmount = 0.2f + RPMNeedleRotation*fill_diff;
				}
			}
			else{
				if(GasFill.fillAmount > 0.2){
					RPMNeedleRotation -= MeterSpeed * Time.deltaTime;
					Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x,Needle.transform.eulerAngles.y ,-RPMNeedleRotation);
					GasFill.fillAmount = 0.2f + RPMNeedleRotation*fill_diff;
				}
			}
			// Post-launch zones sit higher: early from 0.662 to 0.731, perfect from 0.7314 to
			// 0.76, and late above that.
			if(GasFill.fillAmount > 0.662f && GasFill.fillAmount < 0.731f){
				Top_Glow.gameObject.SetActive(true);
				Top_Glow.color = FillColors[0];
				GasFill.color = FillColors[0];
			} else if(GasFill.fillAmount > 0.7314f && GasFill.fillAmount < 0.76f){
				GasFill.color = FillColors[1];
				Top_Glow.color = FillColors[1];
			} else if(GasFill.fillAmount > 0.76f){
				GasFill.color = FillColors[2];
				Top_Glow.color = FillColors[2];
			} else{
				Top_Glow.gameObject.SetActive(false);
			}
		}
	}
	
	public void StarterLaunched(){
		padelShift = false;
		currentGear = 1;
		Launch_Zone.SetActive(false);
		End_Zone.SetActive(true);
		// Stopping by name works only because Triggered is always started by its name string.
		StopCoroutine("Triggered");
		isTriggered = false;
		isAccel = false;
		launched = true;
		// CalculateStartShift reads GasFill.color before its first yield, so it grades the launch
		// before the color is reset to FillColors[0] below.
		StartCoroutine(CalculateStartShift());
		GearLabel.text = currentGear.ToString();
		StartCoroutine(ShiftGears());
		GasFill.color = FillColors[0];
	}

	public void ShiftNow(int gear){
		isAccel = false;
		// Grades the color as it stands now, before the gear changes.
		StartCoroutine(CalculateShift());
		currentGear = gear;
		ShiftUp = shiftDelay - 0.29f;
		GearLabel.text = currentGear.ToString();
		StartCoroutine(ShiftGears());
	}

	IEnumerator ShiftGears(){
		changingGear = true;
		// Launch: the delay is 0.1 s if the bar was under 0.65 and 0.25 s otherwise. During it the
		// needle falls at 180 degrees per second, so 0.25 s drops 45 degrees, about 0.156 of fill.
		// Gear 1 then revs at 45.
		if(currentGear == 1){
			if(GasFill.fillAmount < 0.65f){
				shiftDelay = 0.1f;
			}else{
				shiftDelay = 0.25f;
			}
			MeterSpeed = 180f;
			HandbrakeGlow.SetActive(true);
			yield return new WaitForSeconds(shiftDelay);
			isAccel = true;
			HandbrakeGlow.SetActive(false);
			yield return new WaitForSeconds(0.1f);
			isAccel = false;
			HandbrakeGlow.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			HandbrakeGlow.SetActive(false);
			isAccel = true;
			MeterSpeed = 45f; 
			changingGear = false;
		}
		else{
			// Upshift: the needle falls at 150 degrees per second for a random 0.22 to 0.32 s,
			// roughly 33 to 48 degrees. After that the gear revs at the player's MeterUpSpeed.
			MeterSpeed = 150f;
			shiftDelay = Random.Range(0.22f, 0.32f);
			HandbrakeGlow.SetActive(true);
			yield return new WaitForSeconds(shiftDelay);
			isAccel = true;
			HandbrakeGlow.SetActive(false);
			yield return new WaitForSeconds(0.05f);
			isAccel = false;
			HandbrakeGlow.SetActive(true);
			yield return new WaitForSeconds(0.05f);
			HandbrakeGlow.SetActive(false);
			isAccel = true;
			shiftDelay = ShiftUp;
			MeterSpeed = MeterUpSpeed;
			changingGear = false;
			
        }


	}

	IEnumerator Triggered(){
		if(isTriggered && !RaceEnded){
			yield return new WaitForSeconds(0.02f);
			HandbrakeGlow.SetActive(true);
			isAccel = false;
			yield return new WaitForSeconds(0.02f);
			HandbrakeGlow.SetActive(false);
			isAccel = true;
		}
	}

	IEnumerator CalculateShift(){
		for (int i=0; i < ShiftUI.Length; i += 1) {
			ShiftUI[i].gameObject.SetActive(false);
		}
		// A color that matches no FillColors entry grades nothing. Early scores 225, perfect 450
		// and late 115. Early and perfect points are sent after the 1.8 s label, while late points
		// are sent at once.
		if(GasFill.color == FillColors[0] ){
			ShiftUI[0].gameObject.SetActive(true);
			Player.EarlyShift();
			yield return new WaitForSeconds(1.8f);
			ShiftUI[0].gameObject.SetActive(false);
			ScoreManager.SendMessage("AddCops",225);
		}
		else if(GasFill.color == FillColors[1]){
			ShiftUI[1].gameObject.SetActive(true);
			Player.PerfectShift();
			yield return new WaitForSeconds(1.8f);
			ShiftUI[1].gameObject.SetActive(false);
			ScoreManager.SendMessage("AddCops",450);
		}
		else if(GasFill.color == FillColors[2]){
			ShiftUI[2].gameObject.SetActive(true);
			ScoreManager.SendMessage("AddCops",115);
			Player.LateShift();
			yield return new WaitForSeconds(1.8f);
			ShiftUI[2].gameObject.SetActive(false);
		}
	}


	IEnumerator CalculateStartShift(){
		for (int i=0; i < ShiftUI.Length; i += 1) {
			ShiftUI[i].gameObject.SetActive(false);
		}
		
		// Same grading for the launch, with smaller scores of 25, 50 and 15 and a 1.5 s label.
		if(GasFill.color == FillColors[0] ){
			Player.EarlyShift();
			ShiftUI[0].gameObject.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			ShiftUI[0].gameObject.SetActive(false);
			ScoreManager.SendMessage("AddCops",25);
		}
		else if(GasFill.color == FillColors[1]){
			Player.PerfectShift();
			ShiftUI[1].gameObject.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			ShiftUI[1].gameObject.SetActive(false);
			ScoreManager.SendMessage("AddCops",50);
		}
		else if(GasFill.color == FillColors[2]){
			Player.LateShift();
			ScoreManager.SendMessage("AddCops",15);
			ShiftUI[2].gameObject.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			ShiftUI[2].gameObject.SetActive(false);
		}
	}

	public void NOS_Effect(){
		// Scales the current speed, so 70 with a multiplier of 0.5 becomes 35; the next ShiftGears
		// overwrites it.
		MeterSpeed = MeterSpeed*NosMultiplier;
	}

	public void RaceEnd(){
		// Stops only the bounce coroutine; Update stops revving once RaceEnded is set.
		StopCoroutine("Triggered");
	}
}
