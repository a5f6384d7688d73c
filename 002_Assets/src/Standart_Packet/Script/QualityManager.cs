/*
 * Persistent object that applies the saved graphics quality at start and lets buttons switch and
 * save it; it survives scene loads.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class QualityManager : MonoBehaviour
{

	public string Quality;


	public virtual void Awake()
	{
		// -1 keeps the screen from dimming while the game runs.
		Screen.sleepTimeout = -1;
		Object.DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Start()
	{
		if (ObscuredPrefs.HasKey("Quality")) Quality = ObscuredPrefs.GetString("Quality");
		else Quality = "Medium";
		// Any other string leaves the level unchanged; the setters below save the name but do not
		// update Quality.
		if (Quality == "High") QualitySettings.currentLevel = QualityLevel.Beautiful;
		if (Quality == "Medium") QualitySettings.currentLevel = QualityLevel.Fast;
		if (Quality == "Low") QualitySettings.currentLevel = QualityLevel.Fastest;
	}
	
	public virtual void SetHighQuality()
	{
		QualitySettings.currentLevel = QualityLevel.Beautiful;
		ObscuredPrefs.SetString("Quality", "High");
	}
	
	public virtual void SetMediumQuality()
	{
		QualitySettings.currentLevel = QualityLevel.Fast;
		ObscuredPrefs.SetString("Quality", "Medium");
	}
	
	public virtual void SetLowQuality()
	{
		QualitySettings.currentLevel = QualityLevel.Fastest;
		ObscuredPrefs.SetString("Quality", "Low");
	}
}
