/*
 * Shows two timed popups: CopsAvoided shows a random cops-avoided bonus and adds it through the
 * score manager, and ShowDamage shows a damage amount. Each hides its popup after 1.5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowNotification : MonoBehaviour
{
	public virtual IEnumerator CopsAvoided()
	{
		yield return new WaitForSeconds(0.2f);
		@base.SetActive(true);
		// The integer overload excludes the upper bound, so the bonus is between 425 and 544.
		int score = UnityEngine.Random.Range(425, 545);
		NotifyLabel.text = "Cops Avoided + " + score;
		scoreManager.AddCops(score);
		yield return new WaitForSeconds(1.5f);
		@base.SetActive(false);
	}

	public virtual IEnumerator ShowDamage(int damage)
	{
		DamageBase.SetActive(true);
		DamageAmount = damage;
		DamageLabel.text = "Damage  -" + DamageAmount.ToString();
		yield return new WaitForSeconds(1.5f);
		DamageBase.SetActive(false);
	}

	public UILabel NotifyLabel;

	public GameObject @base;

	public bool isShowing;

	public ScoreManager scoreManager;

	public GameObject DamageBase;

	public int DamageAmount;

	public UILabel DamageLabel;
}
