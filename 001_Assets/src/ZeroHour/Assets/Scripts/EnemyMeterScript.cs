using UnityEngine;

// The opponent's rev meter: after launch its fill rises as MeterScript's does for the player,
// drops back on each shift and falls to idle once the race has ended.
public class EnemyMeterScript : MonoBehaviour {

	public float MeterSpeed = 45f;

	public UISprite GasFill;

	public bool launched;

	public bool RaceEnded;

	public int currentGear;

	public float fill_diff = 0.003475f;

	public float ShiftFill = 0.45f;

	private float RPMNeedleRotation;

	private FF_DragAIController Enemy;

	private void Start () {
		Enemy = GameObject.FindWithTag("Enemy").GetComponent<FF_DragAIController>();
	}

	private void Update () {
		if(!launched){
			return;
		}
		if(!RaceEnded){
			RPMNeedleRotation += MeterSpeed * Time.deltaTime;
		}
		else if(GasFill.fillAmount > 0.2f){
			RPMNeedleRotation -= MeterSpeed * Time.deltaTime;
		}
		GasFill.fillAmount = 0.2f + RPMNeedleRotation*fill_diff;
	}

	public void StarterLaunched(){
		launched = true;
		currentGear = 1;
		MeterSpeed = 45f;
	}

	public void ShiftNow(int gear){
		currentGear = gear;
		MeterSpeed = Enemy.MeterUp;
		RPMNeedleRotation = (ShiftFill - 0.2f) / fill_diff;
		GasFill.fillAmount = ShiftFill;
	}
}
