/*
 * Steps the menu UI back one screen per click. OnClick reads the current myState, moves it one
 * level up toward atMain and swaps the visible panels to match. Other scripts also write state as
 * the player goes deeper; BlackMarketManager sets it to atFlip after a purchase. So state has to
 * name the screen actually shown, or the wrong panel is closed. Most cases close the current panel
 * through SetActive(false) or AnimSpeed.ReverseAnim, run a main-camera animation backwards, reopen
 * the parent panel and reset SelectButton.isClickable. Per-car menus are picked from arrays by
 * carManager.CarIndex.
 */
using UnityEngine;

[System.Serializable]
public class BackButton : MonoBehaviour
{
	/// <summary>
	/// Gate for OnClick: while false, a click does nothing and state is left unchanged.
	/// </summary>
	public bool Clickable = true;
	
	public GameObject MainMenu;
	
	public GameObject StoryMain;
	
	public GameObject GarageMain;
	
	public GameObject UpgradesMain;
	
	public GameObject UpgradesTiles;
	
	/// <summary>
	/// Every entry is hidden when leaving atUpgradesSub, whichever pop-up was open.
	/// </summary>
	public GameObject[] UpgradePopUps;
	
	public GameObject CustomizationMain;
	
	public GameObject ColorsTypeMain;
	
	public GameObject ColorButons;
	
	public GameObject RimColorPalette;
	
	public GameObject BodyColorPalette;
	
	public GameObject CustomizationSub;
	
	public GameObject RimModsMenu;
	
	/// <summary>
	/// CarSpecs and the Car*Menus arrays below are indexed by carManager.CarIndex, so each needs an
	/// entry for every car index that can be selected, or the matching back step throws
	/// IndexOutOfRangeException.
	/// </summary>
	public GameObject[] CarSpecs;
	
	public GameObject[] CarHoodsMenus;
	
	public GameObject[] CarHeadlightMenus;
	
	public GameObject[] CarScoopMenus;
	
	public GameObject[] CarSpoilerMenus;
	
	public GameObject[] CarRSpoilerMenus;
	
	public GameObject[] CarBodyKitsMenus;
	
	/// <summary>
	/// The screen currently shown; OnClick reads it and overwrites it with the parent screen, and
	/// other components may set it directly.
	/// </summary>
	public myState state;
	
	/// <summary>
	/// Read only when leaving atCustomizationMain: true returns to atGarageFromStory, false to
	/// atGarage.
	/// </summary>
	public bool FromStory;
	
	public CarManager carManager;
	
	public GameObject BlackMarketMain;
	
	public GameObject BlackMarketSub;
	
	public GameObject CarSelectionMain;
	
	public SelectCar SelectButton;
	
	public GameObject ClickIcon;
	
	public GameObject SettingsMenu;
	
	public GameObject BluePrintMain;
	
	public GameObject ExitMenu;
	
	public GameObject CarSeriesMain;
	
	public GameObject CarSeriesCards;
	
	public GameObject[] CarSeriesSubs;
	
	public GameObject MultiplayerMain;
	
	/// <summary>
	/// Target of the SendMessage calls in the multiplayer cases; also deactivated when leaving
	/// atMultiplayerMain.
	/// </summary>
	public GameObject MultiplayerSetup;
	
	/// <summary>
	/// One back step: each case names the screen being left, sets state to its parent first, then
	/// closes and opens panels; unlisted states fall through the switch untouched.
	/// </summary>
	public void OnClick()
	{
		if(Clickable == true)
		{
			switch (state)
			{
				// At the top level nothing is closed: the exit menu is shown and state stays
				// atMain.
				case myState.atMain:
					ExitMenu.SetActive(true);
					break;
					
				case myState.atStory:
					state = myState.atMain;
					Debug.Log("At Story");
					
					// The story panel is closed through its AnimSpeed component, while MainMenu is
					// switched on directly.
					StoryMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					MainMenu.SetActive(true);
					SelectButton.isClickable = false;
					
					// ClickIcon is hidden only when returning to main from story or settings.
					ClickIcon.SetActive(false);
					break;
					
				case myState.atGarage:
					state = myState.atMain;
					Debug.Log("At Garage");
					
					//Animation
					GarageMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					MainMenu.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atGarageFromStory:
					// A garage opened from story returns to story, not to main, and re-enables the
					// select button as atCarSelection does.
					state = myState.atStory;
					Debug.Log("At Garage");
					
					//Animation
					GarageMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					StoryMain.SetActive(true);
					SelectButton.isClickable = true;
					break;
				
				
				case myState.atCustomizationMain:
					
					// FromStory decides which garage state is restored, so the next back click
					// from the garage reaches story or main accordingly.
					if(FromStory == true)
						state = myState.atGarageFromStory;
					else
						state = myState.atGarage;
					
					CustomizationMain.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToCar"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToCar"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToCar");
					
					// The car is hidden again on leaving customization.
					carManager.HideCar();
					
					GarageMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atColorType:
					state = myState.atCustomizationMain;
					
					ColorsTypeMain.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToPaint"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToPaint"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToPaint");
					
					CustomizationMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atUpgrades:
					state = myState.atCustomizationMain;
					
					UpgradesMain.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToUpgrades"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToUpgrades"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToUpgrades");
					
					CustomizationMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atRimPaint:
					state = myState.atColorType;
					
					RimColorPalette.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToRimPaint"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToRimPaint"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToRimPaint");
					// After leaving a paint palette, the current car's CarCustomizationData reads
					// its data again; the body paint and mod cases do the same.
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					ColorButons.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atBodyPaint:
					state = myState.atColorType;
					
					BodyColorPalette.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToBodyPaint"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToBodyPaint"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToBodyPaint");
					
					ColorButons.SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
					
				case myState.atCustomizationSub:
					state = myState.atCustomizationMain;
					
					CustomizationSub.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToMods");
					
					CustomizationMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
					
				case myState.atRimMods:
					state = myState.atCustomizationSub;
					
					RimModsMenu.SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToRimMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToRimMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToRimMods");
					
					CustomizationSub.SetActive(true);
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;	
					
					
				case myState.atHoodMods:
					state = myState.atCustomizationSub;
					
					// With CarIndex 2, this closes CarHoodsMenus[2] and reopens CarSpecs[2]; the
					// part menus return to the car's specs panel, whereas atRimMods reopens
					// CustomizationSub.
					CarHoodsMenus[carManager.CarIndex].SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToHoodMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToHoodMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToHoodMods");
					
					CarSpecs[carManager.CarIndex].SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
					
				case myState.atHeadlightMods:
					state = myState.atCustomizationSub;
					
					CarHeadlightMenus[carManager.CarIndex].SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToHeadlightMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToHeadlightMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToHeadlightMods");
					
					CarSpecs[carManager.CarIndex].SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
				
				case myState.atScoopMods:
					state = myState.atCustomizationSub;
					
					CarScoopMenus[carManager.CarIndex].SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToScoopMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToScoopMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToScoopMods");
					
					CarSpecs[carManager.CarIndex].SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
				case myState.atSpoilerMods:
					state = myState.atCustomizationSub;
					
					CarSpoilerMenus[carManager.CarIndex].SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToSpoilerMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToSpoilerMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToSpoilerMods");
					
					CarSpecs[carManager.CarIndex].SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
				case myState.atRSpoilerMods:
					state = myState.atCustomizationSub;
					
					CarRSpoilerMenus[carManager.CarIndex].SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToRSpoilerMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToRSpoilerMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToRSpoilerMods");
					
					CarSpecs[carManager.CarIndex].SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
				case myState.atBodyKitMods:
					state = myState.atCustomizationSub;
					
					CarBodyKitsMenus[carManager.CarIndex].SetActive(false);
					
					//Player Camera
					Camera.main.GetComponent<Animation>()["CamToBodyKitMods"].normalizedTime = 1.0f;
					Camera.main.GetComponent<Animation>()["CamToBodyKitMods"].speed = -1;
					Camera.main.GetComponent<Animation>().Play("CamToBodyKitMods");
					
					CarSpecs[carManager.CarIndex].SetActive(true);
					
					carManager.Cars[carManager.CarIndex].GetComponent<CarCustomizationData>().ReadCustomizationData();
					
					SelectButton.isClickable = false;
					break;
					
					
					
					
				// No camera animation here: the upgrade tiles come back and all pop-ups are
				// hidden.
				case myState.atUpgradesSub:
					state = myState.atUpgrades;
					
					UpgradesTiles.SetActive(true);
					
					for(int x = 0; x < UpgradePopUps.Length; x++)
					{
						UpgradePopUps[x].SetActive(false);
					}
					
					SelectButton.isClickable = false;
					break;
					
					
					
					
				case myState.atBlackMarketMain:
					state = myState.atMain;
					
					BlackMarketMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					MainMenu.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atBlackMarketSub:
					state = myState.atBlackMarketMain;
					BlackMarketSub.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					BlackMarketMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
					
				// The flip-card screen reached after a purchase closes BlackMarketSub the same way
				// atBlackMarketSub does.
				case myState.atFlip:
					state = myState.atBlackMarketMain;
					BlackMarketSub.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					BlackMarketMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
					
					
				// Car selection returns to story and, as in atGarageFromStory, leaves the select
				// button clickable.
				case myState.atCarSelection:
					state = myState.atStory;
					CarSelectionMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					StoryMain.SetActive(true);
					SelectButton.isClickable = true;
					break;
					
					
				case myState.atSettings:
					state = myState.atMain;
					Debug.Log("At Story");
					
					SettingsMenu.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					MainMenu.SetActive(true);
					SelectButton.isClickable = false;
					
					ClickIcon.SetActive(false);
					break;	
					
				case myState.atBluePrints:
					state = myState.atBlackMarketMain;
					BluePrintMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					BlackMarketMain.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atCarSeries:
					state = myState.atMain;
					CarSeriesMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					MainMenu.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				case myState.atCarSeriesSub:
					state = myState.atCarSeries;
					
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					// The parent panel is brought back with the AnimateNow coroutine. It is
					// started on this component, so it runs only while this GameObject stays
					// active.
					StartCoroutine(CarSeriesMain.GetComponent<AnimSpeed>().AnimateNow());
					
					for(int x = 0; x < CarSeriesSubs.Length; x++)
					{
						CarSeriesSubs[x].SetActive(false);
					}
					
					CarSeriesCards.SetActive(true);
					
					SelectButton.isClickable = false;
					break;
					
				case myState.atMultiplayerMain:
					state = myState.atMain;
					MultiplayerMain.GetComponent<AnimSpeed>().ReverseAnim();
					
					// MultiplayerSetup is switched off besides reversing the multiplayer panel.
					MultiplayerSetup.SetActive(false);
					Camera.main.GetComponent<Animation>().Play("CamFOV_Garage");
					MainMenu.SetActive(true);
					SelectButton.isClickable = false;
					break;
					
				// The multiplayer sub-screens change no panels here. Each calls a method by name
				// on MultiplayerSetup, and Unity logs an error if no component there has it; each
				// case then returns to atMultiplayerMain.
				case myState.atCreateCustom:
					state = myState.atMultiplayerMain;
					MultiplayerSetup.SendMessage("BackToMain");
					SelectButton.isClickable = false;
					break;
					
				case myState.atServerCreated:
					state = myState.atMultiplayerMain;
					MultiplayerSetup.SendMessage("BackFromSearchServer");
					SelectButton.isClickable = false;
					break;
					
				case myState.atPlayerJoined:
					state = myState.atMultiplayerMain;
					MultiplayerSetup.SendMessage("BackFromEnemyDetails");
					SelectButton.isClickable = false;
					break;
					
				case myState.atFindLobbies:
					state = myState.atMultiplayerMain;
					MultiplayerSetup.SendMessage("BackFromSearch");
					SelectButton.isClickable = false;
					break;
					
				// atLobbyJoined sends the same message as atPlayerJoined.
				case myState.atLobbyJoined:
					state = myState.atMultiplayerMain;
					MultiplayerSetup.SendMessage("BackFromEnemyDetails");
					SelectButton.isClickable = false;
					break;
					
			}
		}
	}
}
