/*
 * Runs the splash screen, the loading scene and the credit display through simulated time, and
 * checks the saved prefs and labels they leave behind. Each test starts from a fresh world built
 * by the Scene base, so the GameStarted, Welcome and currency keys are unset unless a test writes
 * them first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SplashAndLoadingTests : Scene
{
	Splash NewSplash() => Off<Splash>(s =>
	{
		s.CompanyLogo = Obj("company");
		s.GameLogo = Obj("logo", active: false);
		s.Disclaimer = Obj("disclaimer", active: false);
		s.WelcomeScreen = Obj("welcome", active: false);
		s.InterstitialAd = Obj("Interstitial Ad");
	});

	[Fact]
	public void Splash_shows_the_logos_then_welcome_and_the_loading_scene_loads_the_garage()
	{
		// On a first launch the start counter still reads 0 after 0.02 s. Each later 3 s step
		// moves one screen on, from company logo to game logo to welcome, and the disclaimer stays
		// off.
		var splash = On(NewSplash());
		Step(0.02f);
		Assert.Equal(0, ObscuredPrefs.GetInt("GameStarted"));
		Step(3);
		Assert.False(splash.CompanyLogo.activeSelf);
		Assert.True(splash.GameLogo.activeSelf);
		Step(3);
		Assert.False(splash.GameLogo.activeSelf);
		Assert.True(splash.WelcomeScreen.activeSelf);
		Assert.False(splash.Disclaimer.activeSelf);

		splash.LoadGarage();
		Assert.Equal("Loading", Application.loadedLevelName);
		// Unity's overloaded == reports a destroyed object as null, so this checks that loading
		// the garage destroyed the company logo.
		Assert.True(splash.CompanyLogo == null);

		var tips = Off<TipsLoader>(t => { t.myLabel = Label(); t.Tips = new[] { "Shift in the green", "Use NOS late" }; });
		On(tips);
		Add<LoadLevel>();
		Step(0.1f);
		Assert.Contains(tips.myLabel.text, tips.Tips);
		Assert.Equal("Loading", Application.loadedLevelName);
		Step(2);
		Assert.Equal("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void Later_starts_are_counted_and_show_the_disclaimer()
	{
		// For a returning player, the count of 4 becomes 5 after the full 6.1 s sequence. The
		// stored Welcome flag means the disclaimer shows instead of the welcome screen.
		ObscuredPrefs.SetInt("GameStarted", 4);
		ObscuredPrefs.SetString("Welcome", "Done");
		var splash = On(NewSplash());
		Step(6.1f);
		Assert.Equal(5, ObscuredPrefs.GetInt("GameStarted"));
		Assert.True(splash.Disclaimer.activeSelf);
		Assert.False(splash.WelcomeScreen.activeSelf);
	}
}

public class CreditTests : Scene
{
	[Fact]
	public void Credits_show_the_saved_currencies_and_rewards_add_cash_or_gold()
	{
		ObscuredPrefs.SetInt("Money", 1500);
		ObscuredPrefs.SetInt("Gold", 7);
		ObscuredPrefs.SetInt("ModPoints", 300);
		ObscuredPrefs.SetInt("Token", 2);
		var credits = On(Off<CreditManager>(c => { c.MoneyLabel = Label(); c.GoldLabel = Label(); c.ModLabel = Label(); c.TokenLabel = Label(); }));
		Step(0.02f);
		Assert.Equal(new[] { "1500", "7", "300", "2" }, new[] { credits.MoneyLabel.text, credits.GoldLabel.text, credits.ModLabel.text, credits.TokenLabel.text });

		// The same reward is reached by message and by direct call. False adds cash (1500 + 2000 =
		// 3500) and true adds gold (7 + 5 = 12), and each updates its label at once.
		credits.SendMessage("AddReward", false);
		Assert.Equal(3500, ObscuredPrefs.GetInt("Money"));
		Assert.Equal("3500", credits.MoneyLabel.text);
		credits.AddReward(true);
		Assert.Equal(12, ObscuredPrefs.GetInt("Gold"));
		Assert.Equal("12", credits.GoldLabel.text);

		ObscuredPrefs.SetInt("Token", 9);
		credits.UpdateCredits();
		Assert.Equal("9", credits.TokenLabel.text);
	}
}
