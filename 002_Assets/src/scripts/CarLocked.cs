/*
 * Runs one car button in the garage menu. It restores and stores the car's locked, built and stat
 * values through ObscuredPrefs keys that start with CarName, then colours the icon, label, stars
 * and blueprint counter to match. On its first enable, a car with no stored entry is saved as
 * "Locked". OnClick runs as a coroutine that waits for part of the button effect. It then builds a
 * locked car whose blueprints are complete, opens customization for a built car, or, in selection
 * mode, hands the car to the story select button. CarManager, BackButton and SelectCar are updated
 * so the chosen index and menu state follow the click.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CarLocked : MonoBehaviour {

	public string CarName;
	public int CarIndex;
	public int TotalBluePrints;
	public int BluePrintsFound;
	public UILabel BluePrintsLabel;
	public bool locked;
	public bool buildable;
	public bool built;
	public UISprite CarIcon;
	public Color LockedColor;
	public UILabel CarLabel;
	public Color LabelColor;
	public GameObject SearchButton;
	public GameObject myPrompt;
	public UISprite ButtonBase;

	public Color FoundColor;
	public Color NotFoundColor;
	public Color BuiltColor;
	public GameObject BuildIcon;
	public int CarPR;
	public int CarTopSpeed;
	public int CarAccel;
	public int CarNitro;
	public UILabel CarPR_Label;
	public GameObject PR_Base;

	public int CarStars;
	public GameObject[] CarStarsSprites;
	public Color StarColor;

	public GameObject ButtonEffect;

	public GameObject CarsMain;
	public GameObject NewCarEffect;
	public CarManager carManager;

	public GameObject CustomizationMain;
	public GameObject GarageMain;
	public BackButton backButton;
	public int SelectedIndex;
	public bool isSelection;

	public GameObject StoryMain;
	public SelectCar SelectButton;
	public virtual void OnEnable ()
	{
		// Written on every enable, so the inspector total overwrites any stored total.
		ObscuredPrefs.SetInt(CarName + "TotalBluePrints", TotalBluePrints);
		if(ObscuredPrefs.HasKey(CarName)){
			// Only "Locked" and "Unlocked" are handled; any other stored string leaves locked at
			// its current value.
			if(ObscuredPrefs.GetString(CarName) == "Locked"){
				locked = true;

			}else if(ObscuredPrefs.GetString(CarName) == "Unlocked"){
				 locked = false;
				// An unlocked car whose build key is not "Built" gets no UI changes here, and the
				// locked block below is skipped too.
				if(ObscuredPrefs.GetString(CarName + "Build") == "Built"){
					built = true;
					BluePrintsLabel.gameObject.SetActive(false);
					ButtonBase.color = BuiltColor;
					buildable = false;
					PR_Base.SetActive(true);
					// For each stat, a stored value replaces the inspector value; otherwise the
					// inspector value is saved as the starting value.
					if(ObscuredPrefs.HasKey(CarName + "CarPR")){
						CarPR = ObscuredPrefs.GetInt(CarName + "CarPR");
					}else{
						ObscuredPrefs.SetInt(CarName + "CarPR", CarPR);
					}
					CarPR_Label.text = CarPR.ToString();
					if(ObscuredPrefs.HasKey(CarName + "TopSpeed")){
						CarTopSpeed = ObscuredPrefs.GetInt(CarName + "TopSpeed");
					}else{
						ObscuredPrefs.SetInt(CarName + "TopSpeed", CarTopSpeed);
					}
					if(ObscuredPrefs.HasKey(CarName + "Accel")){
						CarAccel = ObscuredPrefs.GetInt(CarName + "Accel");
					}else{
						ObscuredPrefs.SetInt(CarName + "Accel", CarAccel);
					}
					if(ObscuredPrefs.HasKey(CarName + "Nitro")){
						CarNitro = ObscuredPrefs.GetInt(CarName + "Nitro");
					}else{
						ObscuredPrefs.SetInt(CarName + "Nitro", CarNitro);
					}
					if(ObscuredPrefs.HasKey(CarName + "CarStars")){
						CarStars = ObscuredPrefs.GetInt(CarName + "CarStars");
					}else{
						ObscuredPrefs.SetInt(CarName + "CarStars", CarStars);
					}
					// All star sprites are shown, then the first CarStars of them are tinted.
					// CarStars must not exceed the number of sprites.
					for(int x = 0; x < CarStarsSprites.Length; x++){
						CarStarsSprites[x].SetActive(true);
					}
					for(int i = 0; i < CarStars; i ++){
						CarStarsSprites[i].GetComponent<UISprite>().color = StarColor;
					}
				}
			}
		}else{
			ObscuredPrefs.SetString(CarName, "Locked");
			locked = true;
		}
	
	
		if(locked){
			CarIcon.color = LockedColor;
			CarLabel.color = LabelColor;
			for(int x = 0; x < CarStarsSprites.Length; x++){
				CarStarsSprites[x].SetActive(false);
			}
			BluePrintsLabel.gameObject.SetActive(true);
			BluePrintsFound = ObscuredPrefs.GetInt(CarName + "BluePrints");
			PR_Base.SetActive(false);
			// With TotalBluePrints 5: 5 found makes the car buildable and hides search; 2 found
			// shows partial progress with search; 0, or more than 5, falls to the not-found
			// branch.
			if(BluePrintsFound == TotalBluePrints && !built){
				BluePrintsLabel.gameObject.SetActive(true);
				BluePrintsLabel.text = "BluePrints " + BluePrintsFound + "/" + TotalBluePrints;
				ButtonBase.color = FoundColor;
				SearchButton.SetActive(false);
				buildable = true;
				BuildIcon.SetActive(true);
			}else if (BluePrintsFound < TotalBluePrints && BluePrintsFound > 0){
				BluePrintsLabel.gameObject.SetActive(true);
				BluePrintsLabel.text = "BluePrints " + BluePrintsFound + "/" + TotalBluePrints;
				ButtonBase.color = FoundColor;
				SearchButton.SetActive(true);
			}else{
				//Has not found a new item yet
				BluePrintsLabel.gameObject.SetActive(true);
				SearchButton.SetActive(true);
				ButtonBase.color = NotFoundColor;
				BluePrintsLabel.text = "BluePrints " + BluePrintsFound + "/" + TotalBluePrints;

			}
		}
	}

	public virtual IEnumerator OnClick(){
		// Building only happens outside selection mode and only once the blueprints have made the
		// car buildable.
		if(locked && buildable && !isSelection){

			ButtonEffect.SetActive(true);
			// Waits a sixth of the ButtonEffect clip length, so the action follows shortly after
			// the effect starts.
			yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
			locked = false;
			// Saving "Unlocked" together with the "Built" key makes the next OnEnable take the
			// built path.
			ObscuredPrefs.SetString(CarName, "Unlocked");
			NewCarEffect.SetActive(true);
			CarIcon.color = Color.white;
			BuildIcon.SetActive(false);
			buildable = false;
			built = true;
			carManager.CarIndex = CarIndex;
			ObscuredPrefs.SetString(CarName + "Build", "Built");
			backButton.Clickable = true;
			backButton.state = myState.atCustomizationMain;
			CarsMain.SetActive(false);
			// Building the car named "BRZ" also stores "Done" under "FirstRun".
			if(CarName == "BRZ")
				ObscuredPrefs.SetString("FirstRun", "Done");
		}else{
			if(built){
				if(!isSelection){
					
					ButtonEffect.SetActive(true);
					yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
					// Rewinds the camera clip and sets its speed forward before playing it, so it
					// always runs from the start.
					Camera.main.GetComponent<Animation>()["CamToCar"].normalizedTime = 0;
					Camera.main.GetComponent<Animation>()["CamToCar"].speed = 1;
					Camera.main.GetComponent<Animation>().Play("CamToCar");
					CustomizationMain.SetActive(true);
					carManager.CarIndex = CarIndex;
					carManager.ShowCar();
		
					backButton.state = myState.atCustomizationMain;
					GarageMain.SetActive(false);
					Debug.Log("ShowCustomizations");
				}else{
					ButtonEffect.SetActive(true);
					yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
					// In selection mode the car's index is saved as SelectedIndex and its index
					// and CarPR are passed to the select button.
					ObscuredPrefs.SetInt("SelectedIndex", CarIndex);
					backButton.state = myState.atStory;
					GarageMain.SetActive(false);
					SelectButton.isClickable = true;
					SelectButton.GetData(CarIndex, CarPR);
					StoryMain.SetActive(true);				
				}
			}
		}
	}
}
