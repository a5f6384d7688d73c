/*
 * Plays the named legacy Animation clip after myDelay each time the object is enabled. ReverseAnim
 * plays it backward from the end at four times Speed and locks the back button's collider. Offme
 * then deactivates the object and unlocks the collider.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class AnimSpeed : MonoBehaviour
{
	public string Anim = string.Empty;
	public float Speed;
	public float myDelay;
	public bool SelfOff;
	public float RevSpeed;
	public bool StopBackButton;
	public GameObject BackButton;
	
	public virtual IEnumerator AnimateNow()
	{
		yield return new WaitForSeconds(myDelay);
		GetComponent<Animation>()[Anim].speed = Speed;
		GetComponent<Animation>().Play(Anim);
		if (SelfOff)StartCoroutine(Offme());
	}
	public virtual IEnumerator Offme()
	{
		// Waits the clip length over RevSpeed, minus 0.01 s; a 2 s clip with RevSpeed 4 gives 0.49
		// s.
		yield return new WaitForSeconds(GetComponent<Animation>()[Anim].length/RevSpeed - 0.01f);
		if (StopBackButton)BackButton.GetComponent<BoxCollider>().enabled = true;
		gameObject.SetActive(false);
		
	}
	public virtual void OnEnable()
	{
		StartCoroutine(AnimateNow());
	}
	public virtual void ReverseAnim()
	{
		GetComponent<Animation>()[Anim].normalizedTime = 1;
		GetComponent<Animation>()[Anim].speed = -Speed *4;
		GetComponent<Animation>().Play(Anim);
		if (StopBackButton)BackButton.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(Offme());
		
	}
}
