/*
 * Checks the garage menu buttons, the back button's state machine, the menu manager's start-up
 * routing and several small buttons. The buttons share one BackButton whose state records which
 * screen is open, so back can walk the screens in reverse. Buttons open their target after a short
 * delay, so the tests tap, check that nothing has changed yet, then step time.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class GarageMenuTests : Scene
{
	/// <summary>
	/// Each row gives a button type, the field that holds the menu it opens and the back state it
	/// should set. The field is read by reflection, so one test covers every row.
	/// </summary>
	[Theory]
	[InlineData(typeof(ShowStoryMenu), "NextMenu", myState.atStory)]
	[InlineData(typeof(ShowGarage), "NextMenu", myState.atGarage)]
	[InlineData(typeof(ShowSettings), "NextMenu", myState.atSettings)]
	[InlineData(typeof(ShowCarSeries), "NextMenu", myState.atCarSeries)]
	[InlineData(typeof(ShowMultiplayer), "NextMenu", myState.atMultiplayerMain)]
	[InlineData(typeof(ShowBlackMarketMain), "NextMenu", myState.atBlackMarketMain)]
	[InlineData(typeof(ShowBluePrint), "NextMenu", myState.atBluePrints)]
	[InlineData(typeof(ShowSupplyDrop), "NextMenu", myState.atBlackMarketSub)]
	[InlineData(typeof(ShowCustomization), "CustomizationSub", myState.atCustomizationSub)]
	[InlineData(typeof(ShowColors), "ColorsMain", myState.atColorType)]
	[InlineData(typeof(ShowColorPalette), "ColorPalette", myState.atBodyPaint)]
	[InlineData(typeof(ShowUpgrades), "UpgradesMain", myState.atUpgrades)]
	[InlineData(typeof(ShowTuning), "myPopUp", myState.atUpgradesSub)]
	[InlineData(typeof(ShowRimMods), "RimModsMain", myState.atRimMods)]
	[InlineData(typeof(ShowHoodMods), "HoodModsMain", myState.atHoodMods)]
	[InlineData(typeof(ShowHeadlightMods), "HeadlightModsMain", myState.atHeadlightMods)]
	[InlineData(typeof(ShowScoopMods), "ScoopModsMain", myState.atScoopMods)]
	[InlineData(typeof(ShowSpoilerMods), "SpoilerModsMain", myState.atSpoilerMods)]
	[InlineData(typeof(ShowRSpoilerMods), "RSpoilerModsMain", myState.atRSpoilerMods)]
	[InlineData(typeof(ShowBodyKitMods), "BodyKitModsMain", myState.atBodyKitMods)]
	[InlineData(typeof(ShowRewardedPopUp), "RewardedMenu", myState.atMain)]
	public void Each_menu_button_waits_for_its_effect_then_opens_its_menu_and_records_the_state(Type button, string next, myState state)
	{
		MainCamera();
		var back = Add<BackButton>(Obj("Back"));
		var menu = Menu("Current");
		var c = Wire((Component)Obj(button.Name, active: false).AddComponent(button), "backButton", back, "MyMenu", menu, "carManager", Garage());
		On(c);
		var opened = (GameObject)button.GetField(next).GetValue(c);
		Tap(c);
		// The tap itself opens nothing; the menu appears within 0.2 s.
		Assert.False(opened.activeSelf);
		Step(0.2f);
		Assert.True(opened.activeSelf);
		Assert.Equal(state, back.state);
		// Types with a MyMenu field are also expected to hide the menu they came from, a second
		// later.
		if (button.GetField("MyMenu") != null)
		{
			Step(1);
			Assert.False(menu.activeSelf);
		}
	}

	[Fact]
	public void Back_walks_from_each_screen_one_step_back_to_main_and_then_opens_the_exit_menu()
	{
		MainCamera();
		var cars = Garage();
		ObscuredPrefs.SetString("BRZ", "Unlocked");
		ObscuredPrefs.SetString("BRZBuild", "Built");
		// The menus the back button holds, such as GarageMain and CustomizationSub, are read from
		// it and passed to the buttons, so both sides switch the same objects.
		var back = On(Wire(Off<BackButton>(), "carManager", cars, "MainMenu", Menu("Main")));
		// Press builds a button of the given type from name/value pairs, taps it and waits 1.3 s
		// for its delayed menu change to finish.
		void Press(Type type, params object[] fields)
		{
			var c = On(Wire((Component)Obj(type.Name, active: false).AddComponent(type), fields));
			Tap(c);
			Step(1.3f);
		}
		Press(typeof(ShowGarage), "backButton", back, "MyMenu", back.MainMenu, "NextMenu", back.GarageMain);
		Assert.Equal(myState.atGarage, back.state);
		Assert.False(back.MainMenu.activeSelf);
		Press(typeof(CarLocked), "CarName", "BRZ", "carManager", cars, "backButton", back, "GarageMain", back.GarageMain, "CustomizationMain", back.CustomizationMain);
		Assert.Equal(myState.atCustomizationMain, back.state);
		Assert.True(cars.Cars[0].activeSelf);
		Press(typeof(ShowCustomization), "backButton", back, "carManager", cars, "CustomizationMain", back.CustomizationMain, "CustomizationSub", back.CustomizationSub);
		Press(typeof(ShowRimMods), "backButton", back, "ModsMenu", back.CustomizationSub, "RimModsMain", back.RimModsMenu);
		Assert.Equal(myState.atRimMods, back.state);
		Assert.True(back.RimModsMenu.activeSelf);

		// Each back tap from rim mods steps one screen back in this order until main. Leaving main
		// hides the car and the garage.
		var steps = new (myState, GameObject)[] {
			(myState.atCustomizationSub, back.CustomizationSub), (myState.atCustomizationMain, back.CustomizationMain),
			(myState.atGarage, back.GarageMain), (myState.atMain, back.MainMenu) };
		foreach (var (state, shown) in steps)
		{
			Tap(back);
			Step(1.1f);
			Assert.Equal(state, back.state);
			Assert.True(shown.activeSelf, state.ToString());
		}
		Assert.False(cars.Cars[0].activeSelf);
		Assert.False(back.GarageMain.activeSelf);

		// The black-market path through supply drop 1 walks back the same way. At main, one more
		// back opens the exit menu at once, with no delay.
		Press(typeof(ShowBlackMarketMain), "backButton", back, "MyMenu", back.MainMenu, "NextMenu", back.BlackMarketMain);
		Press(typeof(ShowSupplyDrop), "backButton", back, "MyMenu", back.BlackMarketMain, "NextMenu", back.BlackMarketSub, "myDropIndex", 1);
		Assert.Equal(myState.atBlackMarketSub, back.state);
		Tap(back);
		Step(1.1f);
		Assert.Equal(myState.atBlackMarketMain, back.state);
		Assert.True(back.BlackMarketMain.activeSelf && !back.BlackMarketSub.activeSelf);
		Tap(back);
		Step(1.1f);
		Assert.Equal(myState.atMain, back.state);
		Assert.False(back.ExitMenu.activeSelf);
		Tap(back);
		Assert.True(back.ExitMenu.activeSelf);

		// A back button that is not clickable ignores the tap and keeps its state.
		back.Clickable = false;
		back.state = myState.atGarage;
		Tap(back);
		Assert.Equal(myState.atGarage, back.state);
	}

	[Fact]
	public void Menu_manager_welcomes_a_first_run_and_otherwise_returns_to_where_the_race_came_from()
	{
		MainCamera();
		// Open builds a new manager with a hidden main menu and an active back button, so each
		// call reads the current prefs and GameManager flags.
		MenuManager Open()
		{
			var m = Wire(Off<MenuManager>(), "MainMenu", Menu("Main", false));
			m.backButton.gameObject.SetActive(true);
			return On(m);
		}
		// With no FirstRun saved, the manager shows the welcome screen, grants 3 blueprints to the
		// first car and blocks back until the player goes on to the garage.
		var first = Open();
		Assert.True(first.WelcomeScreen.activeSelf);
		Assert.Equal(3, ObscuredPrefs.GetInt("BRZBluePrints"));
		Assert.False(first.backButton.Clickable);
		first.ShowButton();
		Assert.True(first.ContinueButton.activeSelf);
		first.SendMessage("ShowGarage");
		Step(0.2f);
		Assert.False(first.WelcomeScreen.activeSelf);
		Assert.True(first.GarageMenu.activeSelf);
		Assert.Equal(myState.atGarage, first.backButton.state);

		// With FirstRun done, the set From flag picks the story, series or multiplayer screen and
		// the matching back state. Each flag is cleared before the next, and with none set the
		// main menu opens.
		ObscuredPrefs.SetString("FirstRun", "Done");
		GameManager.FromStory = true;
		var m = Open();
		Assert.True(m.StoryMenu.activeSelf);
		Assert.Equal(myState.atStory, m.backButton.state);
		Assert.True(m.carSelect.isClickable);
		GameManager.FromStory = false;
		GameManager.FromSeries = true;
		m = Open();
		Assert.True(m.SeriesMenu.activeSelf);
		Assert.Equal(myState.atCarSeries, m.backButton.state);
		GameManager.FromSeries = false;
		GameManager.FromMultiplayer = true;
		m = Open();
		Assert.True(m.MultiSetup.activeSelf && m.MultiplayerMenu.activeSelf);
		Assert.Equal(myState.atMultiplayerMain, m.backButton.state);
		GameManager.FromMultiplayer = false;
		m = Open();
		Assert.True(m.MainMenu.activeSelf);
		Assert.Equal(myState.atMain, m.backButton.state);
	}

	[Fact]
	public void Small_buttons_do_what_their_fields_say()
	{
		// The panel's slide plays by itself. ReverseAnim sets the clip to speed -4, and the panel
		// hides within a second.
		var anim = Menu("Panel");
		Step(0.1f);
		Assert.True(anim.GetComponent<Animation>().IsPlaying("Slide"));
		anim.GetComponent<AnimSpeed>().ReverseAnim();
		Assert.Equal(-4, anim.GetComponent<Animation>()["Slide"].speed);
		Step(1);
		Assert.False(anim.activeSelf);

		var parent = On(Wire(Off<CreditManager>()));
		// After its effect, msgToParent sends UpdateCredits to the parent, which shows the saved
		// Money of 77.
		var toParent = On(Wire(Off<msgToParent>(), "Parent", parent.gameObject, "msg", "UpdateCredits", "HasEffect", true));
		ObscuredPrefs.SetInt("Money", 77);
		Tap(toParent);
		Step(0.2f);
		Assert.Equal("77", parent.MoneyLabel.text);

		// DemoButton swaps MyMenu for NextMenu at once, and with isBack it swaps them back.
		var demo = On(Wire(Off<DemoButton>()));
		Tap(demo);
		Assert.True(demo.NextMenu.activeSelf && !demo.MyMenu.activeSelf);
		demo.isBack = true;
		Tap(demo);
		Assert.True(demo.MyMenu.activeSelf);

		// After a short delay, NextChapter hides its chapter and shows the next one, or the
		// previous one when isPre is set.
		var next = On(Wire(Off<NextChapter>(), "MyChapter", Obj("Chapter1")));
		Tap(next);
		Step(0.2f);
		Assert.True(next.NextChapterObject.activeSelf && !next.MyChapter.activeSelf);
		next.isPre = true;
		next.MyChapter.SetActive(true);
		Tap(next);
		Step(0.2f);
		Assert.True(next.PreviousChapter.activeSelf && !next.MyChapter.activeSelf);

		// With isPrestige and isConnect, the close button hides the popup and the multiplayer
		// setup and shows the series and previous menus. The first tap does not quit; after isQuit
		// is set, the tap does.
		var close = On(Wire(Off<CloseButton>(), "myMain", Obj("Popup"), "SetupMultiplayer", Obj("Setup"), "isPrestige", true, "isConnect", true));
		Tap(close);
		Assert.True(close.CarSeriesMain.activeSelf && close.PreviousMenu.activeSelf);
		Assert.False(close.myMain.activeSelf || close.SetupMultiplayer.activeSelf);
		Assert.False(Application.quitCalled);
		close.isQuit = true;
		Tap(close);
		Assert.True(Application.quitCalled);

		// PopupOkay closes its popup and shows the menu behind it.
		var okay = On(Wire(Off<PopupOkay>(), "MainPopUp", Obj("Popup")));
		Tap(okay);
		Assert.True(okay.BackMenu.activeSelf && !okay.MainPopUp.activeSelf);
	}
}
