using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShowNotification : MonoBehaviour
{
	public ShowNotification()
	{
	}

	public virtual IEnumerator CopsAvoided()
	{
		yield return new WaitForSeconds(0.2f);
		@base.SetActive(true);
		int score;
		score = new System.Int32();
		score = UnityEngine.Random.Range(425, 545);
		NotifyLabel.text = RuntimeServices.op_Addition("Cops Avoided + ", score);
		scoreManager.AddCops(score);
		yield return new WaitForSeconds(1.5f);
		@base.SetActive(false);
	}

	public virtual IEnumerator ShowDamage(int damage)
	{
		DamageBase.SetActive(true);
		DamageAmount = damage;
		DamageLabel.text = RuntimeServices.op_Addition("Damage  -", DamageAmount.ToString());
		yield return new WaitForSeconds(1.5f);
		DamageBase.SetActive(false);
	}

	public virtual void Main()
	{
	}

	public UILabel NotifyLabel;

	public GameObject @base;

	public bool isShowing;

	public ScoreManager scoreManager;

	public GameObject DamageBase;

	public int DamageAmount;

	public UILabel DamageLabel;
}
