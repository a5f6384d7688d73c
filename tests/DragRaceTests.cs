/*
 * Runs a drag race through DragStrip: the cut scene and countdown, the first-play tutorial, the
 * camera swing, the pedal and launch meter, gear shifts with their cop points, nitrous, the win
 * rule and the finish payout. Strip fills the static GameManager fields a story mission sets,
 * builds the strip and runs one second, so each test starts with the race waiting for Continue.
 * Launch, FramesUntil and ShiftIn step frame by frame, stop after at most 1000 frames and then
 * assert the condition, so a stall fails the test instead of hanging.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using Xunit;

public class DragRaceTests : Scene
{
	/// <summary>
	/// Strip under test. The Strip helper sets it and the other helpers read it.
	/// </summary>
	DragStrip strip;

	// A story mission handed to GameManager as its button would; the tutorial already seen.
	DragStrip Strip(int playerPR = 300, int enemyPR = 300, bool tutorialSeen = true)
	{
		// Marking ShowTut as Done skips the tutorial pages. Leaving it unset, as the tutorial test
		// does, lets them pause the race.
		if (tutorialSeen) ObscuredPrefs.SetString("ShowTut", "Done");
		ObscuredPrefs.SetInt("BRZCarPR", playerPR);
		GameManager.GameType = "Race";
		GameManager.MissionName = "Drag1";
		GameManager.MissionIndex = 0;
		// Bonus 2500 and gold 3 are the amounts the finish screen is later expected to show.
		GameManager.myBonus = 2500;
		// Both PRs default to 300. A player PR one point lower is what the win test changes.
		GameManager.EnemyPR = enemyPR;
		GameManager.isGold = true;
		GameManager.GoldAmount = 3;
		GameManager.AlreadyPlayed = false;
		GameManager.isSeries = false;
		strip = DragStrip.Build();
		Step(1);
		return strip;
	}

	// Taps continue and revs to the perfect launch zone until the lights go green.
	void Launch()
	{
		Tap(strip.Continue);
		var race = new Race(strip, 1);
		for (int i = 0; i < 1000 && !strip.Player.move; i++) { race.Play(); Host.Frame(); }
		Assert.True(strip.Player.move);
	}

	void FramesUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	// Waits until the needle is in the zone and the shift button can be tapped, then taps it.
	void ShiftIn(int zone)
	{
		FramesUntil(() => strip.ShiftReady(zone));
		Tap(strip.Shift);
	}

	[Fact]
	public void Continue_plays_the_cut_scene_counts_down_and_launches_both_cars()
	{
		// Times add up from Continue. The engine is muted through 7.9 s and sounds by 8.1 s, with
		// the meter shown. Countdown[3] shows by 9.5 s, and Countdown[0] shows with both cars
		// moving by 12.5 s.
		Strip();
		var engine = GameObject.FindWithTag("EngineAudio").GetComponent<AudioSource>();
		Tap(strip.Continue);
		Step(7.9f);
		Assert.True(engine.mute);
		Step(0.2f);
		Assert.False(engine.mute);
		Assert.True(strip.Meter.gameObject.activeSelf);
		Step(1.4f);
		Assert.True(strip.Countdown[3].activeSelf);
		Assert.False(strip.Player.move);
		Step(3);
		Assert.True(strip.Countdown[0].activeSelf);
		Assert.True(strip.Player.move);
		Assert.True(strip.Enemy.move);
		Assert.True(strip.Meter.launched);
		Assert.True(strip.Timer.start);
		Assert.False(strip.Pedal.gameObject.activeSelf);
		// 1.2 s after the launch the nitrous and shift buttons appear, and the enemy has moved
		// forward along z.
		Step(1.2f);
		Assert.True(strip.Nos.gameObject.activeSelf);
		Assert.True(strip.Shift.gameObject.activeSelf);
		Assert.StartsWith("00:01:", strip.Timer.myTimerLabel.text);
		Assert.True(strip.Enemy.transform.position.z > 0);
	}

	[Fact]
	public void First_play_stops_time_at_each_tutorial_page_until_it_is_passed()
	{
		// Tutorial pages set timeScale to 0, so the countdown stops while a page is open. PassTut
		// restores 1, and only the third PassTut saves ShowTut as Done.
		Strip(tutorialSeen: false);
		Tap(strip.Continue);
		Step(9.4f);
		Assert.True(strip.Starter.Tutorial[0].activeSelf);
		Assert.Equal(0, Time.timeScale);
		Step(3);
		Assert.False(strip.Countdown[2].activeSelf);
		strip.Starter.SendMessage("PassTut");
		Assert.Equal(1, Time.timeScale);
		Step(4.3f);
		Assert.True(strip.Starter.Tutorial[1].activeSelf);
		Assert.Equal(0, Time.timeScale);
		strip.Starter.SendMessage("PassTut");
		Step(2.3f);
		Assert.True(strip.Starter.Tutorial[2].activeSelf);
		Assert.False(ObscuredPrefs.HasKey("ShowTut"));
		strip.Starter.SendMessage("PassTut");
		Assert.Equal("Done", ObscuredPrefs.GetString("ShowTut"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Starter_swings_the_camera_to_the_enemy_while_it_leads_and_back_in_reverse()
	{
		Strip();
		var cam = strip.MainCamera.GetComponent<Animation>();
		// With the enemy bar ahead, 0.3 against 0.1, the starter plays CamOnEnemy at speed 0.8.
		// Once the player passes at 0.5, the same clip runs at -0.8 to swing back, and leadcheck
		// and fillCheck are cleared.
		strip.Enemy.PosFill.fillAmount = 0.3f;
		strip.Player.PosFill.fillAmount = 0.1f;
		Host.Frame();
		Assert.True(strip.Starter.leadcheck);
		Assert.True(cam.IsPlaying("CamOnEnemy"));
		Assert.Equal(0.8f, cam["CamOnEnemy"].speed);
		strip.Player.PosFill.fillAmount = 0.5f;
		Host.Frame();
		Assert.False(strip.Starter.leadcheck);
		Assert.False(strip.Starter.fillCheck);
		Assert.True(cam.IsPlaying("CamOnEnemy"));
		Assert.Equal(-0.8f, cam["CamOnEnemy"].speed);
	}

	[Fact]
	public void Pedal_raises_the_fill_through_the_launch_zones_and_release_lets_it_fall()
	{
		Strip();
		Tap(strip.Continue);
		Step(8.5f);
		var fill = strip.Meter.GasFill;
		// Holding the pedal moves the gas fill past 0.513, 0.535 and 0.574, taking zone colours 0,
		// 1 and 2 in turn. A second later it levels between 0.78 and 0.8. Releasing drops it below
		// 0.6 and turns off the top glow.
		strip.Pedal.SendMessage("OnPress", true);
		FramesUntil(() => fill.fillAmount > 0.513f);
		Assert.Equal(strip.Zones[0], fill.color);
		Assert.True(strip.Meter.Top_Glow.gameObject.activeSelf);
		FramesUntil(() => fill.fillAmount > 0.535f);
		Assert.Equal(strip.Zones[1], fill.color);
		FramesUntil(() => fill.fillAmount > 0.574f);
		Assert.Equal(strip.Zones[2], fill.color);
		Step(1);
		Assert.InRange(fill.fillAmount, 0.78f, 0.8f);
		strip.Pedal.SendMessage("OnPress", false);
		Step(1.5f);
		Assert.True(fill.fillAmount < 0.6f);
		Assert.False(strip.Meter.Top_Glow.gameObject.activeSelf);

		// A launch, or the race's end, stops the red line's limiter from toggling the handbrake glow.
		var meter = strip.Meter;
		// The pedal is held until the limiter triggers. After StarterLaunched the glow stays on
		// with isAccel false, and after RaceEnd it stays off with isAccel true.
		strip.Pedal.SendMessage("OnPress", true);
		FramesUntil(() => meter.isTriggered);
		meter.SendMessage("StarterLaunched");
		Step(0.04f);
		Assert.True(meter.HandbrakeGlow.activeSelf && !meter.isAccel);
		FramesUntil(() => meter.isTriggered);
		meter.RaceEnd();
		Host.Frame();
		Assert.True(!meter.HandbrakeGlow.activeSelf && meter.isAccel);
	}

	[Fact]
	public void Each_shift_is_rated_by_the_needle_zone_and_pays_its_cop_points()
	{
		Strip();
		Step(0.1f);
		// Before the launch a shift tap must leave the gear at 0.
		strip.Shift.gameObject.SetActive(true);
		Host.Frame();
		Tap(strip.Shift);
		Assert.Equal(0, strip.Shift.currentGear);
		strip.Shift.gameObject.SetActive(false);

		// A perfect launch shows ShiftUI[1] and uses the perfect multiplier. Cop points then add
		// up: 50 after the launch, 275 after an early shift, 725 after a perfect one and 840 right
		// after a late one.
		Launch();
		Assert.True(strip.Meter.ShiftUI[1].activeSelf);
		Assert.Equal(strip.Player.Perfect_multiplier, strip.Player.RMP_Multiplier);
		Step(1.6f);
		Assert.Equal(50, strip.Score.CopScore);

		ShiftIn(0);
		Assert.True(strip.Meter.ShiftUI[0].activeSelf);
		Assert.Equal(strip.Player.Early_multiplier, strip.Player.RMP_Multiplier);
		// After the first shift currentgear is 2 while the label reads 1, so the label runs one
		// behind the counter.
		Assert.Equal(2, strip.Player.currentgear);
		Assert.Equal("1", strip.Meter.GearLabel.text);
		Assert.True(GameObject.FindWithTag("CameraTarget").GetComponent<Animation>().IsPlaying("GearShake"));
		Step(1.9f);
		Assert.Equal(275, strip.Score.CopScore);

		ShiftIn(1);
		Assert.Equal(strip.Player.Perfect_multiplier, strip.Player.RMP_Multiplier);
		Step(1.9f);
		Assert.Equal(725, strip.Score.CopScore);

		ShiftIn(2);
		Assert.Equal(strip.Player.late_multiplier, strip.Player.RMP_Multiplier);
		Assert.Equal(840, strip.Score.CopScore);

		// Two more shifts take the label to 5, after which the shift button hides.
		ShiftIn(2);
		ShiftIn(2);
		Host.Frame();
		Assert.Equal("5", strip.Meter.GearLabel.text);
		Assert.False(strip.Shift.gameObject.activeSelf);
	}

	[Fact]
	public void Nos_boosts_the_car_while_its_fill_drains_then_hides_and_a_second_tap_does_nothing()
	{
		Strip();
		Launch();
		Step(1.2f);
		var car = strip.Player;
		// NosValue is 1 at rest and about 1.6 while boosted. A second tap during the boost plays
		// no second sound. The boost ends within a second, and the button hides once its fill is
		// spent, bringing NosValue back to 1.
		Assert.Equal(1, car.NosValue);
		float meterSpeed = strip.Meter.MeterSpeed;
		Tap(strip.Nos);
		Assert.True(car.NosStarted);
		Host.Frame();
		Assert.Equal(1.6f, car.NosValue, 2);
		Assert.True(strip.Meter.MeterSpeed > meterSpeed);
		Assert.True(strip.Nos.Fillbar.fillAmount < 1);
		Tap(strip.Nos);
		Assert.Single(strip.Nos.GetComponent<AudioSource>().oneShots);
		Step(1);
		Assert.False(car.NosStarted);
		Step(5);
		Assert.False(strip.Nos.gameObject.activeSelf);
		Assert.Equal(1, car.NosValue);
	}

	[Fact]
	public void The_win_follows_the_PR_and_upgrade_levels_and_sets_the_opponents_gears()
	{
		// With equal PR the player is set to win, and the enemy gets gear speeds 9 to 24 in steps
		// of 3.
		Strip(300, 300);
		Assert.True(strip.Player.isWin);
		Assert.Equal(new[] { 9, 12, 15, 18, 21, 24 }, strip.Enemy.GearSpeed);
		Host.Reset();

		// At 299 against 300 neither car is set to win. Engine level 2 makes first-gear speed 12.
		// The enemy gets one more in first gear and 0.5 more on its perfect multiplier, and nitro
		// level 1 becomes NosLevel.
		ObscuredPrefs.SetInt("BRZEngineLvl", 2);
		ObscuredPrefs.SetInt("BRZNitroLvl", 1);
		Strip(299, 300);
		Assert.False(strip.Player.isWin);
		Assert.False(strip.Enemy.isWin);
		Assert.Equal(12, strip.Player.GearSpeed[0]);
		Assert.Equal(strip.Player.GearSpeed[0] + 1, strip.Enemy.GearSpeed[0]);
		Assert.Equal(strip.Player.Perfect_multiplier + 0.5f, strip.Enemy.Perfect_multiplier, 3);
		Assert.Equal(1, strip.Player.NosLevel);
	}

	[Fact]
	public void Cars_run_down_the_strip_the_opponent_shifting_by_its_own_meter_and_brake_after_the_line()
	{
		Strip();
		Launch();
		var ai = strip.Enemy;
		Assert.Equal(1, ai.currentgear);
		// The opponent shifts by its own meter. It reaches gear 2 while the player, who has not
		// shifted, stays in gear 1, and its gas fill drops below half after the shift.
		FramesUntil(() => ai.currentgear == 2);
		Assert.Equal(2, strip.EnemyMeter.currentGear);
		Assert.True(strip.EnemyMeter.GasFill.fillAmount < 0.5f);
		Assert.Equal(1, strip.Player.currentgear);
		Step(2);
		Assert.True(strip.Player.PosFill.fillAmount > 0);
		// The label shows 100 minus the truncated distance percentage; for example, 37.6 gives 63.
		Assert.Equal((100 - (int)strip.Player.distancePercentage).ToString(), strip.Player.PercentageLabel.text);
		Assert.NotEqual("0", strip.Player.PercentageLabel.text);

		// StopCar brakes until move clears, leaving a speed under 0.2.
		strip.Player.StopCar();
		FramesUntil(() => !strip.Player.move);
		Assert.True(strip.Player.currentSpeed < 0.2f);
	}

	[Fact]
	public void Finishing_first_pays_bonus_cops_and_gold_and_saves_the_story_progress()
	{
		Strip();
		ObscuredPrefs.SetInt("Money", 1000);
		// The win pays the 2500 bonus plus 300 cops, for a total of 2800, with the 120 drift score
		// shown on its own as mods. Saving adds 2800 to the 1000 money for 3800 and stores 120
		// ModPoints and 3 gold. It also moves CurrentMission from 0 to 1 and marks Drag1 as Win.
		strip.Score.AddCops(300);
		strip.Score.DriftScore = 120;
		strip.Trigger(strip.PlayerBody);
		var f = strip.Finish;
		Assert.Equal("SUCCESS", f.FinishTitle.text);
		Assert.Equal(new[] { "2500", "300", "120", "2800", "3" }, new[] { f.BonusLabel.text, f.CopsLabel.text, f.ModsLabel.text, f.TotalLabel.text, f.GoldLabel.text });
		Assert.True(strip.Player.isHandbrake);
		Assert.True(strip.Meter.RaceEnded && strip.EnemyMeter.RaceEnded);
		Step(1);
		Assert.True(f.FinishMenu.activeSelf && f.Totalbase.activeSelf);

		f.SaveScore();
		Assert.Equal(3800, ObscuredPrefs.GetInt("Money"));
		Assert.Equal(120, ObscuredPrefs.GetInt("ModPoints"));
		Assert.Equal(3, ObscuredPrefs.GetInt("Gold"));
		Assert.Equal(1, ObscuredPrefs.GetInt("CurrentMission"));
		Assert.Equal("Win", ObscuredPrefs.GetString("Drag1"));
		Assert.True(f.RewardScreen.activeSelf);
		Assert.True(GameManager.FromStory);
	}

	[Fact]
	public void A_series_win_advances_the_series_of_the_current_prestige()
	{
		ObscuredPrefs.SetString("Prestige", "Prestige1");
		Strip();
		// isSeries is set after Strip, which clears it. A series win raises the counter named from
		// the Prestige value and leaves CurrentMission at 0.
		GameManager.isSeries = true;
		strip.Trigger(strip.PlayerBody);
		strip.Finish.SaveScore();
		Assert.Equal(1, ObscuredPrefs.GetInt("CurrentSeriesMissionPrestige1"));
		Assert.Equal(0, ObscuredPrefs.GetInt("CurrentMission"));
		Assert.True(GameManager.FromSeries);
	}

	[Fact]
	public void Finishing_second_pays_cops_only_and_goes_back_to_the_garage()
	{
		GameManager.AlreadyPlayed = true;
		Strip();
		// AlreadyPlayed is set again after Strip, which resets it to false.
		GameManager.AlreadyPlayed = true;
		Step(0.1f);
		strip.Score.AddCops(200);
		// The enemy crossing first puts it on the handbrake.
		strip.Trigger(strip.EnemyBody);
		Assert.True(strip.Enemy.isHandbrake);
		strip.Trigger(strip.PlayerBody);
		var f = strip.Finish;
		// A loss shows FAILED with no bonus and pays only the 200 cops. It gives no gold, saves
		// nothing for Drag1 and loads the Garage through the Loading level.
		Assert.Equal("FAILED", f.FinishTitle.text);
		Assert.Equal("0", f.BonusLabel.text);
		Assert.Equal("200", f.TotalLabel.text);

		f.SaveScore();
		Assert.Equal(200, ObscuredPrefs.GetInt("Money"));
		Assert.Equal(0, ObscuredPrefs.GetInt("Gold"));
		Assert.False(ObscuredPrefs.HasKey("Drag1"));
		Assert.Equal("Garage", LoadLevel.LevelName);
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}
