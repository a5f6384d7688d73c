/*
 * Drives the nitrous button: Update refills a fill bar, drains it while boosting and ends the
 * boost when it runs low, and OnClick toggles the boost on the player car. The bar's fillAmount is
 * the shared stock.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NosButton : MonoBehaviour
{

	public bool isBoosting;

	public GameObject PlayerCar;

	public UISprite fillBar;

	public bool isAvailable;

	public float boostAmount;

	public AudioClip boostSound;

	public AudioClip boostSoundNA;

	public bool ReGenerateNOS;

	public float RegenValue;

	public float RegenRate = 0.015f;

	public float BoostValue = 2.2f;

	public int NosLvl;

	public Camera MainCamera;
		
	
	public virtual void Start()
	{
		PlayerCar = GameObject.FindWithTag("Player");
		NosLvl = PlayerCar.GetComponent<GetUpgrades>().NosLvl;
		// Levels 1 and 2 raise the refill rate and boost; zero or below uses the base values, and
		// above 2 keeps the fields as set.
		if (NosLvl > 0) {
			if (NosLvl == 1) {
				RegenRate = 0.02f;
				BoostValue = 2.5f;
			}
			if (NosLvl == 2) {
				RegenRate = 0.025f;
				BoostValue = 2.7f;
			}
		} else {
			RegenRate = 0.015f;
			BoostValue = 2.2f;
		}
	}
	
	public virtual void Update()
	{
		// Refill runs at RegenRate per second up to 0.77; at the base 0.015, rising from 0.164 to
		// 0.77 takes about 40 seconds.
		if (!isBoosting && ReGenerateNOS && !(RegenValue >= 0.77f)) {
			RegenValue += RegenRate * Time.deltaTime;
			fillBar.fillAmount = RegenValue;
		}
		boostAmount = fillBar.fillAmount; if(!(fillBar.fillAmount <= 0.164f)) isAvailable = true; else isAvailable = false;
		if (isBoosting) {
			// Drains 0.15 per second, so a 0.77 bar lasts about 4 seconds before falling under
			// 0.151 and restoring normal boostInput.
			fillBar.fillAmount = (float)(fillBar.fillAmount - 0.15 * Time.deltaTime);
			RegenValue = fillBar.fillAmount;
			if(!(fillBar.fillAmount >= 0.151f)) {
				isAvailable = false;
				PlayerCar.GetComponent<RCC_CarControllerV3>().boostInput = 1;
				isBoosting = false;
				StartCoroutine(InitRegen());
			}
		}
	}
	
	public virtual IEnumerator InitRegen()
	{
		ReGenerateNOS = false;
		yield return new WaitForSeconds(6);
		ReGenerateNOS = true;
	}
	
	public virtual void OnClick()
	{
		// Available and idle starts a boost, available and boosting cancels it, and unavailable
		// plays the not-available clip.
		if (isAvailable) if (!isBoosting) {
			GetComponent<AudioSource>().PlayOneShot(boostSound);
			PlayerCar.GetComponent<RCC_CarControllerV3>().boostInput = BoostValue;
			isBoosting = true;
			ReGenerateNOS = true;
		} else {
			GetComponent<AudioSource>().Stop();
			PlayerCar.GetComponent<RCC_CarControllerV3>().boostInput = 1;
			isBoosting = false;
			ReGenerateNOS = false;
		} else GetComponent<AudioSource>().PlayOneShot(boostSoundNA);
	}
}
