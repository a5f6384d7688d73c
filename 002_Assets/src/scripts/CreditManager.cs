/*
 * Keeps four balances (money, gold, mod points, tokens) in ObscuredPrefs and mirrors them into UI
 * labels. Start and UpdateCredits re-read all four keys and rewrite the labels, so the prefs hold
 * the real values and the public ints are display copies. AddReward writes to prefs first, then
 * calls UpdateCredits to refresh.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class CreditManager : MonoBehaviour 
{
		public int TotalMoney;
		public UILabel MoneyLabel;
	
		public int TotalGold;
		public UILabel GoldLabel;

		public int ModPoints;
		public UILabel ModLabel;
        
	    public int TotalToken;
	    public UILabel TokenLabel;

		public void Start () 
		{
			TotalMoney = ObscuredPrefs.GetInt ("Money");
			TotalGold = ObscuredPrefs.GetInt ("Gold");
            TotalToken = ObscuredPrefs.GetInt("Token");
			ModPoints = ObscuredPrefs.GetInt ("ModPoints");
	
			MoneyLabel.text = TotalMoney.ToString ();
			GoldLabel.text = TotalGold.ToString ();
			ModLabel.text = ModPoints.ToString ();
			TokenLabel.text = TotalToken.ToString();
		}
		
	public void UpdateCredits ()
		{
			 TotalMoney = ObscuredPrefs.GetInt("Money");
			 TotalGold = ObscuredPrefs.GetInt ("Gold");
			 ModPoints = ObscuredPrefs.GetInt ("ModPoints");
		     TotalToken = ObscuredPrefs.GetInt("Token");
	
			 MoneyLabel.text = TotalMoney.ToString ();
			 GoldLabel.text = TotalGold.ToString ();
			 ModLabel.text = ModPoints.ToString ();
			 TokenLabel.text = TotalToken.ToString();

		}
	public void AddReward(bool isGold)
	{

		// The reward builds on the stored pref rather than TotalMoney or TotalGold; for example,
		// 3000 stored money becomes 5000, and 12 gold becomes 17.
		if (!isGold)
		{
			var TotalMoneyAdd = ObscuredPrefs.GetInt("Money");
			TotalMoneyAdd += 2000;
			ObscuredPrefs.SetInt("Money", TotalMoneyAdd);
		}
		else
		{
			var TotalGoldAdd = ObscuredPrefs.GetInt("Gold");
			TotalGoldAdd += 5;
			ObscuredPrefs.SetInt("Gold", TotalGoldAdd);
		}
		UpdateCredits();


	}
}
