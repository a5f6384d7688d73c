/*
 * Copies the bonus and gold from GameManager at Start and adds up cop points as AddCops reports
 * them.
 */
using UnityEngine;

[System.Serializable]
public class ScoreManager : MonoBehaviour {

	public int CopScore;
	public int DriftScore;
	public int myBonus;
	public int GoldAmount;

	public virtual void Start ()
	{
		myBonus = GameManager.myBonus;
		GoldAmount = GameManager.GoldAmount;
	}

	public virtual void AddCops (int score)
	{
		CopScore += score;
	}
}
