/*
 * Shows only the story chapter that contains the saved mission progress, and prompts for a car
 * when no selection is stored. Progress maps to a chapter index in blocks of six, except chapter
 * 9, which covers five.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GetChapterDetails : MonoBehaviour {

	public GameObject[] Chapters;
	public int CurrentChapter;
	public GameObject SelectCarIcon;
	public int CurrentMission;
	public UILabel CarNameLabel;
	
	public void OnEnable(){
		CurrentMission = ObscuredPrefs.GetInt("CurrentMission");
		if(!ObscuredPrefs.HasKey("SelectedIndex")){
			SelectCarIcon.SetActive(true);
			CarNameLabel.text = "TAP TO SELECT CAR";
		}
		// All chapters are hidden first so that only one stays active. Chapters needs at least
		// twelve entries.
		for(int i = 0; i < Chapters.Length; i++){
			Chapters[i].SetActive(false);
		}
		// For example, progress 20 falls in the range 18 to 23 and opens chapter 3. Progress 54 to
		// 58 opens chapter 9, and 59 to 64 opens chapter 10.
		if(CurrentMission >= 0 && CurrentMission < 6){
			CurrentChapter = 0; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 6 && CurrentMission < 12){
			CurrentChapter = 1; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 12 && CurrentMission < 18){
			CurrentChapter = 2; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 18 && CurrentMission < 24){
			CurrentChapter = 3; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 24 && CurrentMission < 30){
			CurrentChapter = 4; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 30 && CurrentMission < 36){
			CurrentChapter = 5; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 36 && CurrentMission < 42){
			CurrentChapter = 6; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 42 && CurrentMission < 48){
			CurrentChapter = 7; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 48 && CurrentMission < 54){
			CurrentChapter = 8; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 54 && CurrentMission < 59){
			CurrentChapter = 9; 
			Chapters[CurrentChapter].SetActive(true);
		} else if(CurrentMission >= 59 && CurrentMission < 65){
			CurrentChapter = 10; 
			Chapters[CurrentChapter].SetActive(true);
		} else {
			CurrentChapter = 11; 
			Chapters[CurrentChapter].SetActive(true);
		}
	}
}
