extern alias Street;
using CodeStage.AntiCheat.ObscuredTypes;
using GoogleMobileAds.Api;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using StreetFinishLine = Street::FinishLine;

// A street track as its scene holds it: waypoints along +z, the chosen cars, HUD and finish.
public class Track
{
	/// <summary>
	/// The two car roots are never added to the activation list. The CarActivators that hold them
	/// decide whether they are on, and the tests expect the enemy to stay off in a time trial.
	/// </summary>
	public GameObject PlayerCar, EnemyCar, Waypoints;
	public RCC_CarControllerV3 Player, Enemy;
	public RaceStarter Starter;
	public RaceTimer Timer;
	public NosButton Nos;
	public CopsManager Cops;
	public ShowNotification Notify;
	public ScoreManager Score;
	public StreetFinishLine Finish;
	/// <summary>
	/// Child colliders tagged PlayerCar and EnemyCar. Tests hand them to the finish line and cop
	/// trigger as the object that crossed.
	/// </summary>
	public Collider PlayerBody, EnemyBody;

	/// <summary>
	/// Makes an inactive object, optionally tagged and parented, so components can be added and
	/// wired before any of them is on. It stays inactive unless Build puts it in its activation
	/// list. Menus and panels such as ControlsMenu, FinishMenu or Hud are left off that list, so
	/// tests can watch them being switched on.
	/// </summary>
	static GameObject Off(string name, string tag = null, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// One inactive object carrying a single component of type T.
	/// </summary>
	static T W<T>(string name) where T : Component => Off(name).AddComponent<T>();

	/// <summary>
	/// Static GameManager fields and the car PR pref are set before the scene loads and before any
	/// component is active. That way each component sees this race's values when it starts. The
	/// defaults give the player 300 PR, equal to stock, and the enemy 290.
	/// </summary>
	public static Track Build(string gameType, int playerPR = 300, int enemyPR = 290)
	{
		GameManager.GameType = gameType;
		GameManager.EnemyPR = enemyPR;
		// The finish test adds this 1500 bonus to 400 cop points, expecting a total of 1900 on
		// success.
		GameManager.myBonus = 1500;
		GameManager.isSeries = false;
		GameManager.isGold = false;
		GameManager.MissionIndex = 0;
		GameManager.MissionName = "Street1";
		// Index 0 picks the only car in each activator's Cars array.
		CarActivator.PlayerIndex = 0;
		CarActivator.EnemyIndex = 0;
		// The key starts with the CarName "BRZ" set on GetUpgrades below; tests set BRZNitroLvl
		// the same way.
		ObscuredPrefs.SetInt("BRZCarPR", playerPR);
		SceneManager.LoadScene("DayTrack");
		var t = new Track();
		// Everything collected here is switched on together at the end of Build.
		var on = new System.Collections.Generic.List<GameObject>();

		t.Waypoints = Off("WayPoint Container");
		on.Add(t.Waypoints);
		// Three waypoints at z 0, 50 and 100. The reset test expects waypoint 2 at z 50 and
		// waypoint 3 at z 100.
		for (int i = 0; i < 3; i++) { var wp = Off("Waypoint" + i, parent: t.Waypoints); wp.transform.position = new Vector3(0, 0, 50 * i); on.Add(wp); }

		t.EnemyCar = Off("EnemyCar", "Enemy");
		t.Enemy = t.EnemyCar.AddComponent<RCC_CarControllerV3>();
		// Left disabled here; the first test expects the countdown to enable it.
		t.EnemyCar.AddComponent<AiCarReset>().enabled = false;
		t.EnemyBody = Off("Body", "EnemyCar", t.EnemyCar).AddComponent<BoxCollider>();
		on.Add(t.EnemyBody.gameObject);
		var enemyActivator = Off("EnemyCars").AddComponent<CarActivator>();
		enemyActivator.isAI = true;
		enemyActivator.Cars = new[] { t.EnemyCar };

		t.PlayerCar = Off("PlayerCar", "Player");
		t.Player = t.PlayerCar.AddComponent<RCC_CarControllerV3>();
		// Base top speed. With player PR 340 against StockPR 300, the second test expects 240,
		// which is 200 plus the 40 PR difference.
		t.Player.maxspeed = 200;
		var upgrades = t.PlayerCar.AddComponent<GetUpgrades>();
		upgrades.CarName = "BRZ";
		upgrades.StockPR = 300;
		// Links the enemy activator to the player's upgrades. The second test expects the enemy's
		// top speed to follow isWin.
		upgrades.EnemyActivator = enemyActivator;
		t.PlayerCar.AddComponent<CarResetAndWrongWay>().WrongWayHUD = Off("WrongWay");
		t.PlayerCar.AddComponent<PercentageCalculate>();
		t.Score = W<ScoreManager>("ScoreManager");
		t.Notify = W<ShowNotification>("Notifications");
		t.Notify.NotifyLabel = W<UILabel>("NotifyLabel");
		t.Notify.@base = Off("NotifyBase");
		t.Notify.scoreManager = t.Score;
		t.Notify.DamageBase = Off("DamageBase");
		t.Notify.DamageLabel = W<UILabel>("DamageLabel");
		var damage = t.PlayerCar.AddComponent<DeliveryDamage>();
		damage.DamageLabel = W<UILabel>("HealthLabel");
		damage.bar = W<UISprite>("HealthBar");
		// Damage notices go through the same ShowNotification that shows cop notices.
		damage.NotificationManager = t.Notify;
		t.PlayerBody = Off("Body", "PlayerCar", t.PlayerCar).AddComponent<BoxCollider>();
		on.Add(t.PlayerBody.gameObject);
		var playerActivator = Off("PlayerCars").AddComponent<CarActivator>();
		playerActivator.Cars = new[] { t.PlayerCar };

		var cam = Off("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<RCC_Camera>();
		cam.AddComponent<AudioSource>();

		t.Timer = W<RaceTimer>("Timer");
		t.Timer.myTimerLabel = W<UILabel>("TimerLabel");
		t.Nos = W<NosButton>("NosButton");
		t.Nos.gameObject.AddComponent<AudioSource>();
		t.Nos.fillBar = W<UISprite>("NosFill");
		// Nitro starts half full; the nitro test measures drain and refill from this 0.5.
		t.Nos.fillBar.fillAmount = 0.5f;
		t.Nos.boostSound = new AudioClip("Boost");
		t.Nos.boostSoundNA = new AudioClip("Empty");
		t.Cops = W<CopsManager>("CopsManager");
		t.Cops.gameObject.AddComponent<AudioSource>();
		t.Cops.CopCases = new[] { Off("CopCase") };
		t.Cops.FirstChatter = new[] { new AudioClip("Chatter1"), new AudioClip("Chatter2") };
		t.Cops.LowRoadBlock = new AudioClip("LowRoadBlock");
		t.Cops.RoadBlock = new AudioClip("RoadBlock");
		t.Cops.SecChatter = new AudioClip("SecChatter");
		t.Cops.notificationManager = t.Notify;

		t.Starter = W<RaceStarter>("RaceStarter");
		var s = t.Starter;
		s.countMax = 3;
		// Index 0 is "GO" and indexes 1 to 3 match the count. So LabelsObjs[2] is the "2" label
		// checked during the countdown.
		s.LabelsObjs = new[] { Off("GO"), Off("1"), Off("2"), Off("3") };
		s.FollowCamera = cam;
		s.UITimer = t.Timer;
		s.UIContents = new[] { Off("Hud") };
		s.InstructionMenu = new[] { Off("ButtonInstructions"), Off("TiltInstructions") };
		s.ControlsMenu = Off("ControlsMenu");
		s.nosButton = t.Nos;
		s.copManager = t.Cops;

		t.Finish = W<StreetFinishLine>("FinishLine");
		var f = t.Finish;
		f.MainCam = cam;
		f.FinishMenu = Off("FinishMenu");
		f.FinishTitle = W<UILabel>("FinishTitle");
		f.TitleMain = Off("TitleMain");
		f.BonusLabel = W<UILabel>("Bonus");
		f.CopsLabel = W<UILabel>("Cops");
		f.DriftLabel = W<UILabel>("Drift");
		f.TotalLabel = W<UILabel>("Total");
		f.ModsLabel = W<UILabel>("Mods");
		f.scoreManager = t.Score;
		f.Totalbase = Off("Totalbase");
		f.RewardScreen = Off("RewardScreen");
		f.MissionTimeLabel = W<UILabel>("TargetTime");
		f.TimerObj = t.Timer;
		f.TargetTimerBase = Off("TargetTimer");
		f.CarHealthBase = Off("CarHealth");
		f.GoldBase = Off("GoldBase");
		f.GoldLabel = W<UILabel>("GoldLabel");
		f.WinClip = new AudioClip("Win");
		f.LoseClip = new AudioClip("Lose");
		f.audioSource = f.gameObject.AddComponent<AudioSource>();

		// Besides these, only the waypoints and the two bodies become active here. The camera's
		// components switch on with cam.
		on.AddRange(new[] { enemyActivator.gameObject, playerActivator.gameObject, cam, t.Score.gameObject, t.Notify.gameObject, t.Timer.gameObject,
			t.Nos.gameObject, t.Cops.gameObject, s.gameObject, f.gameObject, t.Timer.myTimerLabel.gameObject, t.Nos.fillBar.gameObject, f.FinishTitle.gameObject });
		foreach (var go in on) go.SetActive(true);
		// One frame lets the newly active components start before the test acts.
		Host.Frame();
		return t;
	}

	/// <summary>
	/// Puts a car on the track axis at distance z. Yaw 180 points it back along -z, which the
	/// wrong-way and AI reset tests use.
	/// </summary>
	public void Place(GameObject car, float z, float yaw = 0)
	{
		car.transform.position = new Vector3(0, 0, z);
		car.transform.rotation = Quaternion.Euler(0, yaw, 0);
	}
}

/// <summary>
/// Step, Tap, Obj, Add, On and Off&lt;T&gt; come from the Scene base.
/// </summary>
public class StreetRaceTests : Scene
{
	/// <summary>
	/// The mission race shows the controls menu within 0.3 s. Choosing button controls (0) swaps in
	/// InstructionMenu[0] and records prefs. Hiding the instructions starts the countdown, which
	/// hands over control within the next 3 s.
	/// </summary>
	[Fact]
	public void First_race_shows_the_controls_then_the_instructions_once_and_the_next_race_starts_straight_after_the_countdown()
	{
		var t = Track.Build("Mission");
		var s = t.Starter;
		s.StartAnim();
		Assert.False(t.Player.canControl);
		Assert.False(t.Enemy.canControl);
		Assert.Same(t.PlayerCar.transform, s.FollowCamera.GetComponent<RCC_Camera>().playerCar);
		Step(0.3f);
		Assert.True(s.ControlsMenu.activeSelf);

		s.SendMessage("ShowInstructionsAndStart", 0);
		Step(0.3f);
		Assert.False(s.ControlsMenu.activeSelf);
		Assert.True(s.InstructionMenu[0].activeSelf);
		Assert.Equal("Shown", ObscuredPrefs.GetString("ButtonIntstruction"));

		s.HideInstructions();
		Assert.False(s.InstructionMenu[0].activeSelf);
		Assert.Equal("Yes", ObscuredPrefs.GetString("ControlsShown"));
		Step(2.4f);
		Assert.True(s.LabelsObjs[2].activeSelf);
		Assert.True(s.UIContents[0].activeSelf);
		Assert.False(t.Player.canControl);
		Step(3);
		Assert.True(t.Player.canControl);
		Assert.True(t.Enemy.canControl);
		Assert.True(t.EnemyCar.GetComponent<AiCarReset>().enabled);
		Assert.True(t.Timer.start);
		Assert.False(t.Nos.ReGenerateNOS);
		// Six more seconds turn on nitro regeneration, and the cop manager has played exactly one
		// clip.
		Step(6);
		Assert.True(t.Nos.ReGenerateNOS);
		Assert.Single(t.Cops.GetComponent<AudioSource>().oneShots);

		// No Host.Reset happens first, so the prefs recorded above remain. The time trial skips
		// both menus and goes straight to the countdown, with no enemy assigned.
		t = Track.Build("TimeTrial");
		t.Starter.StartAnim();
		Step(0.3f);
		Assert.False(t.Starter.ControlsMenu.activeSelf);
		Assert.DoesNotContain(t.Starter.InstructionMenu, m => m.activeSelf);
		Step(2.1f);
		Assert.True(t.Starter.LabelsObjs[2].activeSelf);
		Step(3);
		Assert.True(t.Player.canControl);
		Assert.Null(t.Starter.Enemy);
	}

	/// <summary>
	/// Player 340 against enemy 320 is a win, and the enemy's top speed lands 7 to 14 below the
	/// player's 240. Nitro level 2 gives a boost value of 2.7. Player 300 against 320 is a loss,
	/// with the enemy 80 to 119 over 200 and torque 2200.
	/// </summary>
	[Fact]
	public void The_chosen_cars_are_lined_up_the_player_faster_with_PR_the_enemy_set_for_a_win_or_a_loss()
	{
		ObscuredPrefs.SetInt("BRZNitroLvl", 2);
		var t = Track.Build("Mission", playerPR: 340, enemyPR: 320);
		Assert.True(t.PlayerCar.activeSelf && t.EnemyCar.activeSelf);
		var up = t.PlayerCar.GetComponent<GetUpgrades>();
		Assert.Equal(240, t.Player.maxspeed);
		Assert.True(up.isWin);
		Assert.InRange(t.Enemy.maxspeed, 240 - 14, 240 - 7);
		Assert.Equal(2, up.NosLvl);
		Assert.Equal(2.7f, t.Nos.BoostValue, 3);
		Host.Reset();

		t = Track.Build("Mission", playerPR: 300, enemyPR: 320);
		Assert.False(t.PlayerCar.GetComponent<GetUpgrades>().isWin);
		Assert.InRange(t.Enemy.maxspeed, 200 + 80, 200 + 119);
		Assert.Equal(2200, t.Enemy.engineTorque);
		Host.Reset();

		t = Track.Build("TimeTrial");
		Assert.False(t.EnemyCar.activeSelf);
	}

	/// <summary>
	/// Nitro level 1 gives a regen rate of 0.02. A tap sets boostInput to 2.5, and the bar drains
	/// from 0.5 to about 0.35 in one second. It is empty by 2.5 s, when boostInput returns to 1. A
	/// tap on the empty bar only plays the "Empty" clip, and the bar holds until 5.8 s and refills
	/// by 6.8 s.
	/// </summary>
	[Fact]
	public void Nos_boosts_until_empty_then_regenerates_after_six_seconds_and_an_empty_tap_plays_the_empty_sound()
	{
		ObscuredPrefs.SetInt("BRZNitroLvl", 1);
		var t = Track.Build("Mission");
		var nos = t.Nos;
		Assert.Equal(0.02f, nos.RegenRate, 4);
		Host.Frame();
		Tap(nos);
		Assert.Equal(2.5f, t.Player.boostInput);
		Assert.True(nos.isBoosting);
		Step(1);
		Assert.InRange(nos.fillBar.fillAmount, 0.33f, 0.37f);
		Step(1.5f);
		Assert.False(nos.isBoosting);
		Assert.Equal(1, t.Player.boostInput);
		float empty = nos.fillBar.fillAmount;
		Tap(nos);
		Assert.Equal("Empty", nos.GetComponent<AudioSource>().oneShots[^1].name);
		Assert.Equal(1, t.Player.boostInput);
		Step(5.8f);
		Assert.Equal(empty, nos.fillBar.fillAmount);
		Step(1);
		Assert.True(nos.fillBar.fillAmount > empty);
	}

	/// <summary>
	/// 62.3 s reads "01:02:03": minutes, seconds, tenths. A stored mission best of 50000 ms
	/// survives StopTimer, while 70000 is replaced by this run. StopTimer can be called again, and
	/// the trial best under TrialTime follows the same rule.
	/// </summary>
	[Fact]
	public void The_timer_reads_minutes_seconds_tenths_and_keeps_the_best_mission_and_trial_times()
	{
		var t = Track.Build("Mission");
		ObscuredPrefs.SetInt("MissionTime", 50000);
		t.Timer.StartNow();
		Step(62.3f);
		Assert.Equal("01:02:03", t.Timer.myTimerLabel.text);
		t.Timer.StopTimer();
		Assert.Equal(50000, ObscuredPrefs.GetInt("MissionTime"));
		ObscuredPrefs.SetInt("MissionTime", 70000);
		t.Timer.StopTimer();
		Assert.Equal(t.Timer.TimeMiliSec, ObscuredPrefs.GetInt("MissionTime"));
		Assert.False(t.Timer.start);

		GameManager.GameType = "TimeTrial";
		t.Timer.StopTimer();
		Assert.Equal(t.Timer.TimeMiliSec, ObscuredPrefs.GetInt("TrialTime"));
		ObscuredPrefs.SetInt("TrialTime", 1000);
		t.Timer.StopTimer();
		Assert.Equal(1000, ObscuredPrefs.GetInt("TrialTime"));
	}

	/// <summary>
	/// Every case starts with a 60000 ms target, delivery health 80 and 400 cop points. Success
	/// shows total 1900 (bonus 1500 plus cops 400), turns money 100 into 2000 and advances
	/// CurrentMission to 1. Failure shows 400, gives 500, keeps the mission and loads the garage.
	/// </summary>
	[Theory]
	[InlineData("Mission", false, 0, "SUCCESS")]
	[InlineData("Mission", true, 0, "FAILED")]
	[InlineData("TimeTrial", false, 50, "SUCCESS")]
	[InlineData("TimeTrial", false, 70, "FAILED")]
	[InlineData("Delivery", false, 10, "SUCCESS")]
	[InlineData("Delivery", false, 30, "FAILED")]
	public void The_street_finish_judges_the_race_by_its_type(string type, bool enemyFirst, int timeOrDamage, string title)
	{
		GameManager.MissionTime = 60000;
		GameManager.MissionTimeLabel = "01:00:0";
		GameManager.DeliveryHealth = 80;
		var t = Track.Build(type);
		t.Score.AddCops(400);
		Step(4);
		var f = t.Finish;
		// The target timer panel is up only in time trials, the car health panel only on
		// deliveries.
		Assert.Equal(type == "TimeTrial", f.TargetTimerBase.activeSelf);
		Assert.Equal(type == "Delivery", f.CarHealthBase.activeSelf);
		t.Timer.StartNow();
		if (type == "TimeTrial") Step(timeOrDamage);
		if (type == "Delivery") t.PlayerCar.GetComponent<DeliveryDamage>().GetDamage(timeOrDamage);
		// SendMessage invokes the trigger handler as if the enemy body crossed the line. The enemy
		// then loses control at once, and the player's later crossing fails.
		if (enemyFirst) f.SendMessage("OnTriggerEnter", t.EnemyBody);
		Assert.Equal(!enemyFirst, t.Enemy.canControl);
		f.SendMessage("OnTriggerEnter", t.PlayerBody);
		Assert.Equal(title, f.FinishTitle.text);
		Assert.Equal(title == "SUCCESS" ? "1900" : "400", f.TotalLabel.text);
		Assert.False(t.Player.canControl);
		Assert.False(t.PlayerCar.GetComponent<CarResetAndWrongWay>().enabled);
		Assert.True(f.FinishMenu.activeSelf);
		// After 1.1 s both the title and the total panels are showing.
		Step(1.1f);
		Assert.True(f.TitleMain.activeSelf && f.Totalbase.activeSelf);

		ObscuredPrefs.SetInt("Money", 100);
		f.SaveScore();
		Assert.Equal(title == "SUCCESS" ? 2000 : 500, ObscuredPrefs.GetInt("Money"));
		Assert.Equal(title == "SUCCESS" ? 1 : 0, ObscuredPrefs.GetInt("CurrentMission"));
		Assert.Equal(title == "SUCCESS", f.RewardScreen.activeSelf);
		if (title == "FAILED") Assert.Equal("Garage", LoadLevel.LevelName);
	}

	/// <summary>
	/// A won welcome race marks Welcome as Done without advancing the mission. Saving with Win
	/// cleared reloads DayTrack through the Loading scene. A multiplayer finish sets
	/// FromMultiplayer and clears FromStory.
	/// </summary>
	[Fact]
	public void Saving_a_welcome_or_lobby_race_marks_welcome_done_or_returns_to_the_lobby()
	{
		var t = Track.Build("Welcome");
		Step(4);
		t.Finish.SendMessage("OnTriggerEnter", t.PlayerBody);
		t.Finish.SaveScore();
		Assert.Equal("Done", ObscuredPrefs.GetString("Welcome"));
		Assert.Equal(0, ObscuredPrefs.GetInt("CurrentMission"));

		t.Finish.Win = false;
		t.Finish.SaveScore();
		Assert.Equal("DayTrack", LoadLevel.LevelName);
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Reset();

		t = Track.Build("Multiplayer");
		Step(4);
		t.Finish.SendMessage("OnTriggerEnter", t.PlayerBody);
		t.Finish.SaveScore();
		Assert.True(GameManager.FromMultiplayer);
		Assert.False(GameManager.FromStory);
		Assert.Equal(0, ObscuredPrefs.GetInt("CurrentMission"));
	}

	/// <summary>
	/// The reset button is off at 0.1 s and on by 10.1 s. Facing back at z 70 shows the wrong-way
	/// HUD after one frame. Reset returns the car to z 50 and disables the button. A ResetCar
	/// message right after is ignored but works 4 s later.
	/// </summary>
	[Fact]
	public void Facing_back_shows_wrong_way_and_reset_puts_the_car_on_the_last_waypoint()
	{
		var t = Track.Build("Mission");
		var reset = Add<CarReset>(Obj("ResetButton"));
		reset.gameObject.AddComponent<UIButton>();
		t.Place(t.PlayerCar, 50);
		Step(0.1f);
		Assert.False(reset.GetComponent<UIButton>().isEnabled);
		Step(10);
		Assert.True(reset.GetComponent<UIButton>().isEnabled);
		Assert.Equal(2, t.PlayerCar.GetComponent<PercentageCalculate>().myWayPoint);
		var hud = t.PlayerCar.GetComponent<CarResetAndWrongWay>().WrongWayHUD;
		Assert.False(hud.activeSelf);
		t.Place(t.PlayerCar, 70, 180);
		Host.Frame();
		Assert.True(hud.activeSelf);

		Tap(reset);
		Assert.Equal(50, t.PlayerCar.transform.position.z);
		Assert.False(reset.GetComponent<UIButton>().isEnabled);
		Host.Frame();
		Assert.False(hud.activeSelf);
		t.Place(t.PlayerCar, 80);
		t.PlayerCar.SendMessage("ResetCar");
		Assert.Equal(80, t.PlayerCar.transform.position.z);
		Step(4);
		t.PlayerCar.SendMessage("ResetCar");
		Assert.Equal(50, t.PlayerCar.transform.position.z);
		t.Place(t.PlayerCar, 100);
		Step(0.1f);
		Assert.Equal(3, t.PlayerCar.GetComponent<PercentageCalculate>().myWayPoint);
	}

	/// <summary>
	/// Placed at z 20, the opponent stays through 17.9 s and is back at z 0 by 18.1 s. Facing back,
	/// it returns to z 0 with yaw 0 within 2.1 s. At z 40 it stays 0.5 s and is reset by 3.9 s. A
	/// fresh placement at 40 still stands after 2.1 s.
	/// </summary>
	[Fact]
	public void The_opponent_is_put_back_when_it_has_not_moved_for_three_seconds_or_faces_back()
	{
		var t = Track.Build("Mission");
		t.Place(t.EnemyCar, 20);
		t.EnemyCar.GetComponent<AiCarReset>().enabled = true;
		Step(17.9f);
		Assert.Equal(20, t.EnemyCar.transform.position.z);
		Step(0.2f);
		Assert.Equal(0, t.EnemyCar.transform.position.z);

		t.Place(t.EnemyCar, 30, 180);
		Step(2.1f);
		Assert.Equal(0, t.EnemyCar.transform.position.z);
		Assert.Equal(0, t.EnemyCar.transform.eulerAngles.y, 3);
		t.Place(t.EnemyCar, 40);
		Step(0.5f);
		Assert.Equal(40, t.EnemyCar.transform.position.z);
		Step(3.4f);
		Assert.Equal(0, t.EnemyCar.transform.position.z);
		t.Place(t.EnemyCar, 40);
		Step(2.1f);
		Assert.Equal(40, t.EnemyCar.transform.position.z);
	}

	/// <summary>
	/// The chasers come on between 4.9 and 5.1 s, together with the cop case. The once-only trigger
	/// enables the chaser car and plays LowRoadBlock. After 0.3 s it has shown a cop score of 425
	/// to 544, and the notice is hidden by 1.8 s. On a delivery the chaser is still off at 6 s.
	/// </summary>
	[Fact]
	public void Cops_come_after_five_seconds_but_not_on_delivery_and_avoided_cops_pay_points()
	{
		var t = Track.Build("Mission");
		var chaser = Add<EnableChaser>(Obj("Chasers", active: false));
		chaser.myCops = new[] { Obj("Cop", active: false) };
		On(chaser);
		Step(4.9f);
		Assert.False(chaser.myCops[0].activeSelf);
		Step(0.2f);
		Assert.True(chaser.myCops[0].activeSelf);
		Assert.True(t.Cops.CopCases[0].activeSelf);

		var car = Obj("ChaserCar").AddComponent<RCC_CarControllerV3>();
		car.enabled = false;
		car.canControl = false;
		var trigger = Add<msgToCopManager>(Obj("CopTrigger"));
		trigger.copManager = t.Cops.gameObject;
		trigger.Msg = "LowRoadBlocks";
		trigger.Chaser = car.gameObject;
		trigger.isOnce = true;
		trigger.SendMessage("OnTriggerEnter", t.PlayerBody);
		Assert.True(car.enabled && car.canControl);
		Assert.Equal("LowRoadBlock", t.Cops.GetComponent<AudioSource>().oneShots[^1].name);
		Step(0.3f);
		Assert.True(t.Notify.@base.activeSelf);
		Assert.InRange(t.Score.CopScore, 425, 544);
		Assert.Equal("Cops Avoided + " + t.Score.CopScore, t.Notify.NotifyLabel.text);
		Step(1);
		// == treats a destroyed object as null, so this checks the isOnce trigger is gone.
		Assert.True(trigger == null);
		Step(0.5f);
		Assert.False(t.Notify.@base.activeSelf);

		Host.Reset();
		Track.Build("Delivery");
		chaser = Add<EnableChaser>(Obj("Chasers", active: false));
		chaser.myCops = new[] { Obj("Cop", active: false) };
		On(chaser);
		Step(6);
		Assert.False(chaser.myCops[0].activeSelf);
	}

	/// <summary>
	/// 12.6 damage leaves health 87, shown as "87 %" with a bar at 0.87. The notice reads "Damage
	/// -12" and closes within 1.6 s. After switching the type to Mission, further damage leaves 87.
	/// </summary>
	[Fact]
	public void Delivery_damage_lowers_the_health_and_shows_it_other_races_take_none()
	{
		var t = Track.Build("Delivery");
		var damage = t.PlayerCar.GetComponent<DeliveryDamage>();
		damage.GetDamage(12.6f);
		Assert.Equal(87, damage.Damage);
		Assert.Equal("87 %", damage.DamageLabel.text);
		Assert.Equal(0.87f, damage.bar.fillAmount, 3);
		Assert.True(t.Notify.DamageBase.activeSelf);
		Assert.Equal("Damage  -12", t.Notify.DamageLabel.text);
		Step(1.6f);
		Assert.False(t.Notify.DamageBase.activeSelf);

		GameManager.GameType = "Mission";
		damage.GetDamage(10);
		Assert.Equal(87, damage.Damage);
	}

	/// <summary>
	/// The ad manager is made before the track and is still alive after the restart load. The first
	/// pause stops time and audio and shows the interstitial, and the second shows the Unity ad.
	/// Restart puts timeScale back to 1 and loads DayTrack through Loading.
	/// </summary>
	[Fact]
	public void Pause_stops_time_and_shows_the_two_ads_in_turn_resume_restart_and_main_menu_restore_it()
	{
		var ads = Obj("Interstitial Ad").AddComponent<AdManager>();
		ads.InterstitialID = "pause-ad";
		ads.UnityGameID = "game";
		Track.Build("Mission");
		// Builds an inactive PauseControl with its own pause menu, main menu and restart button,
		// lets kind set its role, then switches it on.
		PauseControl Button(System.Action<PauseControl> kind) => On(Off<PauseControl>(p =>
		{
			p.PauseMenu = Obj("PauseMenu", active: false);
			p.MainMenuButton = Obj("MainMenuButton");
			p.RestartButton = Obj("RestartButton");
			kind(p);
		}));
		var pause = Button(p => p.isPause = true);
		var resume = Button(p => p.isResume = true);
		Step(0.1f);
		Tap(pause);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(pause.PauseMenu.activeSelf);
		Assert.Equal(1, InterstitialAd.shown);
		// The resume button gets the pause button's menu so it hides the one that was shown.
		resume.PauseMenu = pause.PauseMenu;
		Tap(resume);
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.PauseMenu.activeSelf);
		Tap(pause);
		Assert.Equal(1, Advertisement.shown);
		Tap(Button(p => p.isRestart = true));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("DayTrack", LoadLevel.LevelName);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.True(ads != null);

		// In a multiplayer race, pause leaves time running, hides restart and shows no further ad.
		// The main menu button loads the garage.
		Track.Build("Multiplayer");
		pause = Button(p => p.isPause = true);
		Tap(pause);
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.RestartButton.activeSelf);
		Assert.Equal((1, 1), (InterstitialAd.shown, Advertisement.shown));
		Tap(Button(p => p.isMainMenu = true));
		Assert.Equal("Garage", LoadLevel.LevelName);

		// On a welcome race the pause control hides its main menu button.
		Track.Build("Welcome");
		var welcomePause = Button(p => p.isPause = true);
		Step(0.1f);
		Assert.False(welcomePause.MainMenuButton.activeSelf);
	}
}
