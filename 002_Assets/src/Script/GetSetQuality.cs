/*
 * Keeps a three-entry quality selector in step with the stored quality setting. Start highlights
 * the saved choice, defaulting to Medium. ChangeQuality moves the highlight, applies Unity's
 * quality level and stores the choice.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class GetSetQuality : MonoBehaviour {
	public QualityManager qualityManager;
	public GameObject[] Selections;
	private string Quality;
	
	public void Start(){
		qualityManager = GameObject.Find("QualityManager").GetComponent<QualityManager>();
		if(ObscuredPrefs.HasKey("Quality")){
			Quality = ObscuredPrefs.GetString("Quality");
		} else {
			Quality = "Medium";
		}
		for(int i = 0; i < Selections.Length; i++){
			Selections[i].SetActive(false);
		}
		// High maps to entry 2, Medium to entry 1, and any other stored string to entry 0.
		if(Quality == "High"){
			Selections[2].SetActive(true);
		} else if (Quality == "Medium"){
			Selections[1].SetActive(true);
		} else {
			Selections[0].SetActive(true);
		}
	}
	
	public void ChangeQuality(int level, string Setting){
		for(int i = 0; i < Selections.Length; i++){
			Selections[i].SetActive(false);
		}
		// The highlight follows level while the applied setting follows the string, so callers
		// must pass a matching pair. An unknown string moves the highlight but changes and saves
		// nothing.
		Selections[level].SetActive(true);
		if(Setting == "High"){
			QualitySettings.currentLevel = QualityLevel.Beautiful;
			ObscuredPrefs.SetString("Quality", "High");
		} else if (Setting == "Medium"){
			QualitySettings.currentLevel = QualityLevel.Fast;
			ObscuredPrefs.SetString("Quality", "Medium");
		} else if (Setting == "Low"){
			QualitySettings.currentLevel = QualityLevel.Fastest;
			ObscuredPrefs.SetString("Quality", "Low");
		}
	}
}
