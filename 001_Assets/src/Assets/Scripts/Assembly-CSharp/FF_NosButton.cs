/*
 * Runs a one-use NOS button. The first click while the player's car moves starts the car's boost
 * and the effects. FixedUpdate then drains Fillbar at FillSpeed per second and holds the meter's
 * NosMultiplier at 1.01. Below 0.149 it ends the boost, restores the meter and hides the button.
 */
using UnityEngine;

public class FF_NosButton : MonoBehaviour {

	private bool Clicked;
	public FF_DragCarController Player;
	private float nosLevel;
	public UISprite Fillbar;
	public float FillSpeed=0.15f;
	public bool StartNos;
	public MeterScript myMeter;
	public AudioClip NosAudio;
	public GameObject NosEffect;

	// Use this for initialization
	void Awake () {
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		nosLevel = Player.NosLevel;
	
	}
	
	
	void OnClick(){
		
		// Clicked is never reset, so the boost can start only once.
		if(Player.move  && !Clicked){			
			StartNos =true;
			NosEffect.SetActive(true);
			GetComponent<Animation>()["NosClick"].speed = 1.5f;
			GetComponent<Animation>().Play("NosClick");
			GetComponent<AudioSource>().PlayOneShot(NosAudio);
			Clicked = true;
			Player.NosStarted=true;
			Debug.Log("Clicked");
		
		}
		
	}
	
	void FixedUpdate(){
		
		if(StartNos){
			if(Fillbar.fillAmount > 0.148f){
				myMeter.NosMultiplier=1.01f;
				myMeter.NOS_Effect ();
				Fillbar.fillAmount -=(FillSpeed*Time.deltaTime);
				// From a full bar at 0.15 per second this is reached after about 5.7 seconds.
				if(Fillbar.fillAmount<0.149){
					StartNos =false;
					NosEffect.SetActive(false);
					Player.NosStarted=false;
					GetComponent<AudioSource>().mute = true;
					myMeter.NosMultiplier =1;
					myMeter.NOS_Effect ();
					gameObject.SetActive(false);
				}			
			}
		}
		
	
	}
}
