/*
 * Prestige button that keeps a prestige count and label in ObscuredPrefs, loading them on enable
 * and advancing them on click.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PrestigeSeries : MonoBehaviour
{

	public GameObject PrestigePopup;

	public string Prestige;

	public int PrestigeCount;

	public GameObject CarSeriesMain;
	
	
	public virtual void OnEnable()
	{
		if (ObscuredPrefs.HasKey("Prestige"))
        {
			Prestige = ObscuredPrefs.GetString("Prestige");
			PrestigeCount = ObscuredPrefs.GetInt("PrestigeCount");
		}
	}
	
	public virtual void OnClick()
	{
		// Count 0 becomes 1 with the label "Prestige1"; both are saved before the popup shows and
		// this panel hides.
		PrestigeCount++;
		Prestige = "Prestige" + System.Convert.ToString(PrestigeCount);
		ObscuredPrefs.SetString("Prestige", Prestige);
		ObscuredPrefs.SetInt("PrestigeCount", PrestigeCount);
		PrestigePopup.SetActive(true);
		CarSeriesMain.GetComponent<AnimSpeed>().ReverseAnim();
		gameObject.SetActive(false);
	}
}
