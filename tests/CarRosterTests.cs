/*
 * Drives the car roster button, the reveal sequence and the story car selector. Each component is
 * built inactive, given its fields, switched on, then tapped and stepped through time.
 * ObscuredPrefs keys made from the car name, such as the blueprint count, lock status and build
 * status, decide which state a roster button starts in. Roster is called again after each prefs
 * change, so every new button starts from the updated values.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class CarRosterTests : Scene
{
	/// <summary>
	/// Builds an activated roster button for car index 0 that needs three blueprints and has PR
	/// 310. It gets three star sprites, a SelectCar with one display name, and separate found,
	/// not-found, built and star colours. The selection flag switches it between the garage path
	/// and the story-selection path.
	/// </summary>
	CarLocked Roster(bool selection = false) => On(Wire(Off<CarLocked>(), "CarName", "BRZ", "CarIndex", 0, "TotalBluePrints", 3, "CarPR", 310,
		"CarStarsSprites", new[] { Sprite().gameObject, Sprite().gameObject, Sprite().gameObject },
		"SelectButton", Wire(Off<SelectCar>(), "DisplayName", new[] { "Subaru BRZ" }),
		"carManager", Garage(), "isSelection", selection, "FoundColor", new Color(0, 1, 0), "NotFoundColor", new Color(1, 0, 0),
		"BuiltColor", new Color(0, 0, 1), "StarColor", new Color(1, 1, 0)));

	/// <summary>
	/// Walks one car through four stages. With no blueprints it is locked and shows the search
	/// button. With one blueprint it shows the found colour. With all three it becomes buildable
	/// and a tap builds it. Once built and given stars, a tap opens customization.
	/// </summary>
	[Fact]
	public void A_car_is_found_by_its_blueprints_built_when_complete_then_opens_its_customization()
	{
		MainCamera();
		var car = Roster();
		Assert.True(car.locked);
		Assert.Equal("BluePrints 0/3", car.BluePrintsLabel.text);
		// Switching on a fresh locked car is expected to seed its own prefs: a Locked status and a
		// blueprint total of 3.
		Assert.Equal("Locked", ObscuredPrefs.GetString("BRZ"));
		Assert.Equal(3, ObscuredPrefs.GetInt("BRZTotalBluePrints"));
		Assert.Equal(car.NotFoundColor, car.ButtonBase.color);
		Assert.True(car.SearchButton.activeSelf);
		// A tap while blueprints are short must leave the car locked and show no new-car effect.
		Tap(car);
		Step(0.2f);
		Assert.True(car.locked);
		Assert.False(car.NewCarEffect.activeSelf);

		ObscuredPrefs.SetInt("BRZBluePrints", 1);
		car = Roster();
		Assert.Equal("BluePrints 1/3", car.BluePrintsLabel.text);
		Assert.Equal(car.FoundColor, car.ButtonBase.color);

		ObscuredPrefs.SetInt("BRZBluePrints", 3);
		car = Roster();
		Assert.True(car.buildable);
		Assert.True(car.BuildIcon.activeSelf);
		Assert.False(car.SearchButton.activeSelf);
		// CarsMain is switched on first, so the build tap can be seen hiding it.
		car.CarsMain.SetActive(true);
		Tap(car);
		Step(0.2f);
		Assert.True(car.built && !car.locked);
		Assert.True(car.NewCarEffect.activeSelf);
		Assert.Equal("Unlocked", ObscuredPrefs.GetString("BRZ"));
		Assert.Equal("Built", ObscuredPrefs.GetString("BRZBuild"));
		// Building also records FirstRun as Done, the key the menu manager test sets to skip the
		// welcome screen.
		Assert.Equal("Done", ObscuredPrefs.GetString("FirstRun"));
		Assert.True(car.backButton.Clickable);
		Assert.Equal(myState.atCustomizationMain, car.backButton.state);
		Assert.False(car.CarsMain.activeSelf);

		// With a star count of 2, the second sprite takes the star colour and the third does not.
		ObscuredPrefs.SetInt("BRZCarStars", 2);
		car = Roster();
		Assert.Equal("310", car.CarPR_Label.text);
		Assert.True(car.PR_Base.activeSelf);
		Assert.Equal(car.StarColor, car.CarStarsSprites[1].GetComponent<UISprite>().color);
		Assert.NotEqual(car.StarColor, car.CarStarsSprites[2].GetComponent<UISprite>().color);
		Tap(car);
		Step(0.2f);
		Assert.True(car.CustomizationMain.activeSelf);
		Assert.True(car.carManager.Cars[0].activeSelf);
		Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("CamToCar"));
	}

	/// <summary>
	/// In selection mode the prefs mark the car unlocked and built. A tap should save its CarIndex
	/// 0 as SelectedIndex, return to the story and pass the display name and PR 310 to the
	/// SelectButton.
	/// </summary>
	[Fact]
	public void In_selection_a_built_car_is_picked_for_the_story()
	{
		MainCamera();
		ObscuredPrefs.SetString("BRZ", "Unlocked");
		ObscuredPrefs.SetString("BRZBuild", "Built");
		var car = Roster(selection: true);
		Tap(car);
		Step(0.2f);
		Assert.Equal(0, ObscuredPrefs.GetInt("SelectedIndex"));
		Assert.Equal(myState.atStory, car.backButton.state);
		Assert.True(car.StoryMain.activeSelf);
		Assert.True(car.SelectButton.isClickable);
		Assert.Equal("Subaru BRZ", car.SelectButton.NameLabel.text);
		Assert.Equal("310", car.SelectButton.PRLabel.text);
	}

	/// <summary>
	/// Times add up from activation. The loader hides by 2.8 s as Reveal0 starts, Reveal1 plays by
	/// 4.5 s, continue appears by 8.5 s and Reveal4 plays by 9.7 s.
	/// </summary>
	[Fact]
	public void The_reveal_plays_its_camera_clips_in_turn_and_continue_leads_to_customization()
	{
		var cam = MainCamera().GetComponent<Animation>();
		var reveal = On(Wire(Off<CarReveal>(), "CamAnims", new[] { "Reveal0", "Reveal1", "Reveal2", "Reveal3", "Reveal4" }, "carManager", Garage(), "FadeSpeed", 1f));
		Assert.True(reveal.Loader.activeSelf);
		Assert.True(reveal.carManager.Cars[0].activeSelf);
		Step(2.8f);
		Assert.False(reveal.Loader.activeSelf);
		Assert.True(cam.IsPlaying("Reveal0"));
		Step(1.7f);
		Assert.True(cam.IsPlaying("Reveal1"));
		Assert.False(reveal.ContinueButton.activeSelf);
		Step(4);
		Assert.True(reveal.ContinueButton.activeSelf);
		Step(1.2f);
		Assert.True(cam.IsPlaying("Reveal4"));

		// With isReveal, a tap reopens the cars menu and the reveal and hides the top bar. Without
		// it, a tap shows the top bar, and about a second later customization replaces the reveal.
		var go = On(Wire(Off<NewCarContinue>(), "isReveal", true, "NewCarsMain", Menu("NewCars"), "CarReveal", reveal.gameObject, "TopBar", Obj("TopBar")));
		reveal.gameObject.SetActive(false);
		Tap(go);
		Assert.True(go.CarsMain.activeSelf && go.CarReveal.activeSelf);
		Assert.False(go.TopBar.activeSelf);
		go.isReveal = false;
		Tap(go);
		Assert.True(go.TopBar.activeSelf);
		Step(1.1f);
		Assert.True(go.CustomizationMain.activeSelf);
		Assert.False(go.CarReveal.activeSelf);
	}

	/// <summary>
	/// SelectCar ignores taps until isClickable is set. A tap then opens the selection menu, hides
	/// the story and clears isClickable.
	/// </summary>
	[Fact]
	public void The_story_car_is_selected_by_its_ride_button_and_shown_with_its_PR()
	{
		MainCamera();
		var cars = Garage();
		ObscuredPrefs.SetInt("BRZCarPR", 305);
		ObscuredPrefs.SetInt("MustangCarPR", 420);
		var select = Wire(Off<SelectCar>(), "CarName", cars.CarNames, "DisplayName", new[] { "Subaru BRZ", "Ford Mustang" }, "carManager", cars, "StoryMain", Obj("Story"));
		select.backButton.gameObject.SetActive(true);
		On(select);
		Tap(select);
		Assert.False(select.SelectionMain.activeSelf);
		select.isClickable = true;
		Tap(select);
		Assert.True(select.SelectionMain.activeSelf);
		Assert.False(select.StoryMain.activeSelf || select.isClickable);
		Assert.Equal(myState.atCarSelection, select.backButton.state);

		// SelectRide uses the garage's CarIndex, here 1. Its tap saves 1 and the selector shows
		// the second display name with its PR of 420. UpgradePR then reads that PR key again and
		// gets 436.
		cars.CarIndex = 1;
		var ride = On(Wire(Off<SelectRide>(), "carManager", cars, "topDetails", select));
		Step(0.2f);
		Assert.Equal("Select Car", ride.SelectedLabel.text);
		Tap(ride);
		Assert.Equal(1, ObscuredPrefs.GetInt("SelectedIndex"));
		Assert.Equal("Selected", ride.SelectedLabel.text);
		Assert.True(ride.SelectionSprite.activeSelf);
		Assert.Equal("Ford Mustang", select.NameLabel.text);
		Assert.Equal("420", select.PRLabel.text);
		ObscuredPrefs.SetInt("MustangCarPR", 436);
		select.UpgradePR();
		Assert.Equal("436", select.PRLabel.text);

		// Switching the selector on again is expected to refill a blanked name label with the
		// selected car's name.
		select.gameObject.SetActive(false);
		select.NameLabel.text = "";
		select.gameObject.SetActive(true);
		Assert.Equal("Ford Mustang", select.NameLabel.text);
	}
}
