/*
 * Holds a percentage that starts at 100 and drops only in Delivery mode, shown on a label, a fill
 * bar and a notification.
 */
using UnityEngine;

public class DeliveryDamage : MonoBehaviour 
{

	public int Damage;
	public UILabel DamageLabel;
	public UISprite bar;
	public float percent;
	public ShowNotification NotificationManager;

	public DeliveryDamage()
	{
		Damage = 100;
		percent = 1f;
	}

	public void GetDamage (float damage) 
	{
			if (GameManager.GameType == "Delivery")
			{
			// The subtraction is truncated: 100 minus 12.7 gives 87, so the fill becomes 0.87.
			Damage = (int)(Damage - damage);
			DamageLabel.text = Damage.ToString() + " %";
			 percent = Damage / 100f;
			Debug.Log (Damage / 100f);
			bar.fillAmount = percent;
			StartCoroutine (NotificationManager.ShowDamage((int) damage));

			}
	}
}
