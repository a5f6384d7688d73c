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

	public float RegenRate = (float)0.015;

	public float BoostValue = (float)2.2;

	public int NosLvl;

	public Camera MainCamera;
		
	
	public virtual void Start()
	{
		PlayerCar = GameObject.FindWithTag("Player");
		NosLvl = ((GetUpgrades)PlayerCar.GetComponent(typeof(GetUpgrades))).NosLvl;
		if (NosLvl > 0) {
			if (NosLvl == 1) {
				RegenRate = (float)0.02;
				BoostValue = (float)2.5;
			}
			if (NosLvl == 2) {
				RegenRate = (float)0.025;
				BoostValue = (float)2.7;
			}
		} else {
			RegenRate = (float)0.015;
			BoostValue = (float)2.2;
		}
	}
	
	public virtual void Update()
	{
		if (!isBoosting && ReGenerateNOS && !(RegenValue >= 0.77f)) {
			RegenValue += RegenRate * Time.deltaTime;
			fillBar.fillAmount = RegenValue;
		}
		boostAmount = fillBar.fillAmount; if(!(fillBar.fillAmount <= 0.164f)) isAvailable = true; else isAvailable = false;
		if (isBoosting) {
			fillBar.fillAmount = (float)(fillBar.fillAmount - 0.15 * Time.deltaTime);
			RegenValue = fillBar.fillAmount;
			if(!(fillBar.fillAmount >= 0.151f)) {
				isAvailable = false;
				((RCC_CarControllerV3)PlayerCar.GetComponent(typeof(RCC_CarControllerV3))).boostInput = 1;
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
		if (isAvailable) if (!isBoosting) {
			((AudioSource)GetComponent(typeof(AudioSource))).PlayOneShot(boostSound);
			((RCC_CarControllerV3)PlayerCar.GetComponent(typeof(RCC_CarControllerV3))).boostInput = BoostValue;
			isBoosting = true;
			ReGenerateNOS = true;
		} else {
			((AudioSource)GetComponent(typeof(AudioSource))).Stop();
			((RCC_CarControllerV3)PlayerCar.GetComponent(typeof(RCC_CarControllerV3))).boostInput = 1;
			isBoosting = false;
			ReGenerateNOS = false;
		} else ((AudioSource)GetComponent(typeof(AudioSource))).PlayOneShot(boostSoundNA);
	}
}
