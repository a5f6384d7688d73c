/*
 * A UI button that asks the object tagged Player to run ResetCar through SendMessage and then
 * disables itself for ten seconds. The same cooldown also runs at Start, so the button begins
 * disabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarReset : MonoBehaviour {

	private GameObject PlayerCar;
	public virtual void OnEnable ()
	{

	
	}
	public virtual void Start ()
	{
		PlayerCar = GameObject.FindWithTag("Player");
		StartCoroutine(ResetButton());
	}

	public virtual void OnClick ()
	{
		PlayerCar.SendMessage("ResetCar");
		StartCoroutine(ResetButton());
	}

	public virtual IEnumerator ResetButton ()
	{
		GetComponent<UIButton>().isEnabled = false;
		yield return new WaitForSeconds(10);
		GetComponent<UIButton>().isEnabled = true;
	}

}
