/*
 * Checks the story and series mission screens. It covers chapter choice from the saved mission
 * number, buttons coloured by progress, taps that copy a mission's settings into the GameManager
 * and CarActivator statics, reward cards and prestige resets. The Mission and Race helpers build
 * each button inactive, wire it and then switch it on, so every read of ObscuredPrefs on enable
 * sees what the test wrote just before. The finish line comes from the assembly behind the Street
 * alias.
 */
extern alias Street;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using StreetFinishLine = Street::FinishLine;

public class MissionTests : Scene
{
	static readonly Color Played = new Color(0.5f, 0.5f, 0.5f), Available = new Color(0, 1, 0);

	/// <summary>
	/// Each of the three loader sprites carries an Animation, so a test can ask whether the
	/// LoaderRotate clip is playing.
	/// </summary>
	static UISprite[] LoaderSprites() => Enumerable.Range(0, 3).Select(i => { var s = Sprite(); s.gameObject.AddComponent<Animation>(); return s; }).ToArray();

	MyMission Mission(int index, params object[] fields)
	{
		var go = Obj("Mission" + index, active: false);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		var m = go.AddComponent<MyMission>();
		// Wire sets named fields whether or not they are empty, so a per-test field would be
		// overwritten if the defaults below named it too. The second call also switches the button
		// on.
		Wire(m, fields);
		return On(Wire(m, "myMissionIndex", index, "MissionName", "Mission" + index, "MySprites", LoaderSprites(), "PlayedColor", Played,
			"AvailableColor", Available, "LevelName", "DayTrack", "EnemyPR", 310, "MissionReward", 2000, "GameType", "Mission"));
	}

	[Fact]
	public void Story_chapters_and_missions_show_progress_and_a_tapped_mission_is_handed_to_the_race()
	{
		var chapters = Wire(Off<GetChapterDetails>(), "Chapters", Enumerable.Range(0, 12).Select(i => Obj("Chapter" + i, active: false)).ToArray());
		// Each pair is a saved CurrentMission and the chapter it should open: 0→0, 7→1, 58→9,
		// 60→10 and 70→11. Disabling and re-enabling reruns the choice, and that chapter must be
		// the only active one.
		foreach (var (mission, chapter) in new[] { (0, 0), (7, 1), (58, 9), (60, 10), (70, 11) })
		{
			ObscuredPrefs.SetInt("CurrentMission", mission);
			chapters.gameObject.SetActive(false);
			On(chapters);
			Assert.Equal(chapter, chapters.CurrentChapter);
			Assert.Single(chapters.Chapters, c => c.activeSelf);
			Assert.True(chapters.Chapters[chapter].activeSelf);
		}
		Assert.True(chapters.SelectCarIcon.activeSelf);
		Assert.Equal("TAP TO SELECT CAR", chapters.CarNameLabel.text);
		var manager = On(Wire(Off<MissionManager>()));
		Assert.All(manager.MissionInUse, m => Assert.True(m.activeSelf));

		// With mission 1 current, mission 0 counts as played, mission 1 is open and scaled to 1.22
		// with its loader spinning, and mission 2 has its collider disabled.
		ObscuredPrefs.SetInt("CurrentMission", 1);
		var done = Mission(0);
		var current = Mission(1, "RewardBluePrint", true, "BPCarName", "GTR");
		var locked = Mission(2, "CarDelivery", true, "DeliveryIndex", 4, "DeliveryHealth", 85);
		Assert.Equal(Played, done.MySprites[0].color);
		Assert.True(done.AlreadyPlayed);
		Assert.Equal(Available, current.MySprites[0].color);
		Assert.Equal(1.22f, current.transform.localScale.x);
		Assert.True(current.MySprites[1].GetComponent<Animation>().IsPlaying("LoaderRotate"));
		Assert.False(locked.GetComponent<BoxCollider>().enabled);

		// With no SelectedIndex saved, the menu stays closed. Once car 3 is chosen, the tap opens
		// the menu and copies the mission's name, index, PR and blueprint reward into GameManager,
		// with isSeries false.
		Tap(current);
		Step(0.2f);
		Assert.False(current.MissionMenu.activeSelf);
		ObscuredPrefs.SetInt("SelectedIndex", 3);
		Tap(current);
		Step(0.2f);
		Assert.True(current.MissionMenu.activeSelf);
		Assert.Equal("310", current.PRLabel.text);
		Assert.Equal(("Mission", "Mission1", 1, 310, true, "GTR"), (GameManager.GameType, GameManager.MissionName, GameManager.MissionIndex,
			GameManager.EnemyPR, GameManager.RewardBluePrint, GameManager.BPCarName));
		Assert.False(GameManager.isSeries);
		Assert.Equal(3, CarActivator.PlayerIndex);
		Assert.Equal("DayTrack", current.continueButton.LevelName);
		// SendMessage reaches the locked delivery mission even though its collider is off. Its
		// DeliveryIndex 4 replaces the chosen car 3, and DeliveryHealth becomes 85.
		Tap(locked);
		Step(0.2f);
		Assert.Equal(4, CarActivator.PlayerIndex);
		Assert.Equal(85, GameManager.DeliveryHealth);

		Tap(current);
		Step(0.2f);
		Tap(On(current.continueButton));
		Assert.Equal("DayTrack", LoadLevel.LevelName);
		Assert.Equal("Loading", Application.loadedLevelName);

		// Saving a win marks the mission as played: a freshly built Mission(1) turns grey, and the
		// prefs hold Win under Mission1.
		var finish = Wire(Off<StreetFinishLine>());
		finish.Win = true;
		finish.SaveScore();
		Assert.Equal(Played, Mission(1).MySprites[0].color);
		Assert.Equal("Win", ObscuredPrefs.GetString("Mission1"));
	}

	[Fact]
	public void Mission_details_ready_a_lobby_race_and_the_welcome_mission_starts_on_the_day_track()
	{
		GameManager.GameType = "Multiplayer";
		GameManager.RaceTitle = "STREET KING";
		var details = On(Wire(Off<GetDetails>()));
		Assert.Equal("STREET KING", details.TitleLabel.text);
		Assert.Equal("READY", details.ButtonLabel.text);
		Assert.True(details.PlayerReady_Label.gameObject.activeSelf);
		Step(2.1f);
		Assert.Equal("Other Player Ready", details.PlayerReady_Label.text);

		ObscuredPrefs.SetInt("GTRLease", 2);
		var send = On(Wire(Off<SendLevelName>(), "LevelName", "NightTrack", "isCarSeries", true, "CarName", "GTR"));
		Tap(send);
		Assert.Equal(1, ObscuredPrefs.GetInt("GTRLease"));
		Assert.Equal("NightTrack", LoadLevel.LevelName);

		var welcome = On(Wire(Off<WelcomeMission>()));
		Tap(welcome);
		// The welcome mission sets its own race: Welcome type, a 3500 bonus, the BRZ blueprint,
		// player car 0 and the day track. The Loading scene follows 0.2 s later.
		Assert.Equal(("Welcome", 3500, "BRZ", 0, "DayTrack"), (GameManager.GameType, GameManager.myBonus, GameManager.BPCarName, CarActivator.PlayerIndex, LoadLevel.LevelName));
		Step(0.2f);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	MissionReward Reward(string car, bool played = false, string type = "Mission")
	{
		GameManager.RewardBluePrint = true;
		GameManager.AlreadyPlayed = played;
		GameManager.BPCarName = car;
		GameManager.BPDisplayName = "Car " + car;
		GameManager.GameType = type;
		var reward = On(Wire(Off<MissionReward>(), "Rewards", new[] { Obj("Mods"), Obj("Tokens"), Obj("BluePrint") }, "FlipCard", Obj("Card")));
		Step(0.02f);
		reward.SendMessage("CardFlipped");
		Step(0.2f);
		return reward;
	}

	[Fact]
	public void A_flipped_reward_card_gives_the_blueprint_or_else_mod_points_or_tokens()
	{
		ObscuredPrefs.SetInt("GTRTotalBluePrints", 4);
		ObscuredPrefs.SetInt("GTRBluePrints", 1);
		// GTR starts with 1 of 4 blueprints. The card awards one, taking the count from 1 to 2 and
		// showing x 1, and the continue button appears 1.5 s later.
		var reward = Reward("GTR");
		Assert.Equal(2, ObscuredPrefs.GetInt("GTRBluePrints"));
		Assert.Equal("Car GTR", reward.BPCarName.text);
		Assert.Equal("x 1", reward.BPAmount_Label.text);
		Assert.True(reward.Rewards[2].activeSelf && !reward.FlipCard.activeSelf);
		Assert.False(reward.ContinueButton.activeSelf);
		Step(1.5f);
		Assert.True(reward.ContinueButton.activeSelf);

		// A Welcome reward leaves BRZBluePrints at 3. After that, neither an unplayed nor a
		// replayed mission adds another blueprint, and exactly one of the mods or tokens rewards
		// shows.
		Reward("BRZ", type: "Welcome");
		Assert.Equal(3, ObscuredPrefs.GetInt("BRZBluePrints"));

		foreach (var played in new[] { false, true })
		{
			reward = Reward("BRZ", played);
			Assert.Equal(3, ObscuredPrefs.GetInt("BRZBluePrints"));
			Assert.False(reward.Rewards[2].activeSelf);
			Assert.True(reward.Rewards[0].activeSelf ^ reward.Rewards[1].activeSelf);
		}
		// The check counts each of the two non-blueprint rewards as 2500: mod points directly and
		// tokens in threes. For example, one of each gives 2500 + 3 / 3 × 2500 = 5000.
		Assert.Equal(5000, ObscuredPrefs.GetInt("ModPoints") + ObscuredPrefs.GetInt("Token") / 3 * 2500);
	}

	GetCarSeries Race(int index, params object[] fields)
	{
		var go = Obj("Series" + index, active: false);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		var lease = Obj("LeasePopup", active: false);
		lease.AddComponent<LeaseReward>();
		var race = go.AddComponent<GetCarSeries>();
		Wire(race, fields);
		return On(Wire(race, "myMissionIndex", index, "MissionName", "Series" + index, "CarName", "GTR", "EnemyPR", 400, "LevelName", "NightTrack",
			"LeasePopup", lease, "continueButton", Wire(Off<SendLevelName>())));
	}

	[Fact]
	public void The_series_shows_progress_by_prestige_leases_unbuilt_cars_and_hands_a_race_on()
	{
		ObscuredPrefs.SetString("Prestige", "Prestige2");
		ObscuredPrefs.SetInt("PrestigeCount", 2);
		ObscuredPrefs.SetInt("CurrentSeriesMissionPrestige2", 1);
		MyCarSeries Card(params object[] fields)
		{
			var c = Wire(Off<MyCarSeries>(), fields);
			c.gameObject.AddComponent<UIButton>();
			c.gameObject.AddComponent<BoxCollider>();
			return On(c);
		}
		var card = Card("MyIndex", 0, "isLast", true);
		Assert.Equal("P2", card.PrestigeLabel.text);
		Assert.True(card.CompletedSprite.activeSelf && card.PrestigeButton.activeSelf);
		Assert.False(card.GetComponent<UIButton>().isEnabled);
		var next = Card("MyIndex", 3, "myStartIndex", 0);
		Assert.False(next.LockedSprite.activeSelf);
		Tap(next);
		Step(0.2f);
		Assert.True(next.SeriesData.activeSelf);
		Assert.Equal(myState.atCarSeriesSub, next.backButton.state);

		var won = Race(0);
		Assert.True(won.CompletedSprite.activeSelf);
		Assert.True(won.LeaseDetail.activeSelf);
		Assert.Equal("0", won.LeaseToken.text);
		// Values grow with prestige. PR goes from 400 to 402 and delivery health from 80 to 84 at
		// prestige 2, and they reach 403 and 86 at prestige 3, as checked after the reset.
		var open = Race(1, "CarDelivery", true, "DeliveryHealth", 80, "DeliveryIndex", 5);
		Assert.Equal(402, open.EnemyPR);
		Assert.Equal(84, open.DeliveryHealth);
		Assert.False(open.LockedSprite.activeSelf);
		Assert.True(Race(2).LockedSprite.activeSelf);

		// With no GTR lease saved, the tap opens the lease popup for the GTR instead of the
		// details. After two leases are saved, the same tap hands the race on under a mission name
		// suffixed with the prestige.
		Tap(open);
		Step(0.2f);
		Assert.True(open.LeasePopup.activeSelf && open.CarsMain.activeSelf);
		Assert.Equal("GTR", open.LeasePopup.GetComponent<LeaseReward>().CarName);
		Assert.False(open.DetailsBase.activeSelf);

		ObscuredPrefs.SetInt("GTRLease", 2);
		Tap(open);
		Step(0.2f);
		Assert.True(open.DetailsBase.activeSelf);
		Assert.Equal(("Series1Prestige2", 402, 84, 5, true), (GameManager.MissionName, GameManager.EnemyPR, GameManager.DeliveryHealth, CarActivator.PlayerIndex, GameManager.isSeries));
		Assert.Equal("NightTrack", open.continueButton.LevelName);

		// The prestige tap moves to Prestige3 with a count of 3. Re-enabling the objects reruns
		// their reads, so the won race is open again and the new progress key starts at 0.
		var prestige = On(Wire(Off<PrestigeSeries>(), "CarSeriesMain", Menu("Series")));
		Tap(prestige);
		Assert.Equal("Prestige3", ObscuredPrefs.GetString("Prestige"));
		Assert.Equal(3, ObscuredPrefs.GetInt("PrestigeCount"));
		Assert.True(prestige.PrestigePopup.activeSelf && !prestige.gameObject.activeSelf);
		won.gameObject.SetActive(false);
		won.gameObject.SetActive(true);
		Assert.True(won.GetComponent<UIButton>().isEnabled && !won.CompletedSprite.activeSelf);
		Assert.Equal(0, ObscuredPrefs.GetInt("CurrentSeriesMissionPrestige3"));
		open.gameObject.SetActive(false);
		open.gameObject.SetActive(true);
		Assert.Equal((403, 86), (open.EnemyPR, open.DeliveryHealth));
		Tap(On(prestige));
		card.gameObject.SetActive(false);
		card.gameObject.SetActive(true);
		Assert.True(card.GetComponent<UIButton>().isEnabled && !card.CompletedSprite.activeSelf);
	}
}
