/*
 * After the button-effect delay, leaves the main customization menu for its sub menu and plays the
 * CamToMods camera move. It shows only the car at carManager.CarIndex, along with that car's mods
 * menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowCustomization : MonoBehaviour
{
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6f);
		CustomizationMain.SetActive(false);
		backButton.state = myState.atCustomizationSub;
		Camera.main.GetComponent<Animation>()["CamToMods"].normalizedTime = 0f;
		Camera.main.GetComponent<Animation>()["CamToMods"].speed = 1f;
		Camera.main.GetComponent<Animation>().Play("CamToMods");
		// Every car is hidden first so that only the selected one stays visible. Cars and
		// CarModsMenu are both indexed by CarIndex, so each must have an entry at that index.
		for (int i = 0; i < Cars.Length; i++)
		{
			Cars[i].SetActive(false);
		}
		CustomizationSub.SetActive(true);
		Cars[carManager.CarIndex].SetActive(true);
		CarModsMenu[carManager.CarIndex].SetActive(true);
	}

	public GameObject CustomizationMain;

	public GameObject CustomizationSub;

	public GameObject[] Cars;

	public GameObject[] CarModsMenu;

	public GameObject ButtonEffect;

	public CarManager carManager;

	public BackButton backButton;
}
