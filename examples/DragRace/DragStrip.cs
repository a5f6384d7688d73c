/*
 * Builds a drag race scene in code. Build makes each object inactive, adds its components and
 * fills their public fields with the sibling objects the race scripts expect. It then activates,
 * in creation order, every object made with show left true; the others stay hidden until game code
 * switches them on. Zones is shared between the player's meter and ShiftReady, which Race in
 * Program polls before tapping the shift button, and Trigger hands a car's body to the finish
 * line.
 */
extern alias Drag;
using System.Collections.Generic;
using UnityEngine;
using DragFinishLine = Drag::FinishLine;

// The drag strip's objects as the scene holds them, wired as its inspector would wire them.
// Objects the scene holds hidden are built inactive; `Build` switches on the rest.
public class DragStrip
{
	public Camera MainCamera;
	public FF_DragCarController Player;
	public FF_DragAIController Enemy;
	public Collider PlayerBody, EnemyBody;
	public MeterScript Meter;
	public EnemyMeterScript EnemyMeter;
	public GasPedal Pedal;
	public FF_ShiftGear Shift;
	public FF_NosButton Nos;
	public Starter Starter;
	public RaceContinue Continue;
	public RaceTimer Timer;
	public ScoreManager Score;
	public DragFinishLine Finish;
	public GameObject[] Countdown;
	/// <summary>
	/// Yellow, green and red for zones 0, 1 and 2. The meter gets this same array as FillColors,
	/// and ShiftReady compares GasFill's colour with it, so the order must follow the zone numbers.
	/// </summary>
	public readonly Color[] Zones = { new Color(1, 0.8f, 0), new Color(0, 1, 0), new Color(1, 0, 0) };
	/// <summary>
	/// The finish line is placed at this z, and Race in Program counts a car as across once its z
	/// reaches it.
	/// </summary>
	public float Length = 400f;
	readonly List<GameObject> shown = new List<GameObject>();

	/// <summary>
	/// Deactivated before anything else, so no half-wired object is live during Build. Show false
	/// leaves it out of the final activation, and tag and parent are set only when given.
	/// </summary>
	GameObject Make(string name, string tag = null, bool show = true, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		if (show) shown.Add(go);
		return go;
	}

	/// <summary>
	/// A new object holding one component of type T, returned as that component.
	/// </summary>
	T Widget<T>(string name, bool show = true) where T : Component => Make(name, show: show).AddComponent<T>();

	/// <summary>
	/// Four children of the car, each with an Animation, in the form the controllers' Wheeles field
	/// takes.
	/// </summary>
	GameObject[] Wheels(GameObject car)
	{
		var wheels = new GameObject[4];
		for (int i = 0; i < 4; i++) { wheels[i] = Make("Wheel" + i, parent: car); wheels[i].AddComponent<Animation>(); }
		return wheels;
	}

	/// <summary>
	/// An Animation plus a disabled AnimSpeed for the named clip at speed 1 both ways; the
	/// MissionDetails panel below is wired alike but left enabled.
	/// </summary>
	static AnimSpeed Entry(GameObject go, string anim)
	{
		go.AddComponent<Animation>();
		var a = go.AddComponent<AnimSpeed>();
		a.Anim = anim;
		a.Speed = 1;
		a.RevSpeed = 1;
		a.enabled = false;
		return a;
	}

	// GameManager's mission data and the car's prefs are set beforehand, as the garage would.
	public static DragStrip Build(string carName = "BRZ", int stockPR = 300)
	{
		var s = new DragStrip();
		var cam = s.Make("Main Camera", "MainCamera");
		s.MainCamera = cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<Animation>();
		cam.AddComponent<AudioSource>();

		var finish = s.Make("FinishLine");
		// Both cars start at z 0, two units either side of the centre line, so each has Length to
		// cover.
		finish.transform.position = new Vector3(0, 0, s.Length);

		var playerFill = s.Widget<UISprite>("PlayerPos");
		var enemyFill = s.Widget<UISprite>("EnemyPos");
		playerFill.fillAmount = enemyFill.fillAmount = 0;

		var car = s.Make("PlayerCar", "Player");
		car.transform.position = new Vector3(-2, 0, 0);
		s.Player = car.AddComponent<FF_DragCarController>();
		car.AddComponent<AudioSource>();
		// The Body child, not the car, is the collider handed to the finish line for the player,
		// and it carries its own tag.
		s.PlayerBody = s.Make("Body", "PlayerCar", parent: car).AddComponent<BoxCollider>();
		var p = s.Player;
		p.CarName = carName;
		p.StockPR = stockPR;
		p.MaxSpeed = 100;
		p.BrakePower = 6;
		p.GearSpeed = new[] { 10, 13, 16, 19, 22, 25 };
		p.Nos_Multiplier = new[] { 1.6f, 2f, 2.4f };
		p.Wheeles = s.Wheels(car);
		p.Anim = s.Make("CarAnim", parent: car);
		p.Anim.AddComponent<Animation>();
		p.SpeedFx = s.Make("SpeedFx", show: false, parent: car);
		p.Exhausts = new[] { s.Make("Exhaust", parent: car) };
		// Hidden at first; this first flame is also handed to the finish line below.
		p.NosEffect = new[] { s.Make("NosFlame", show: false, parent: car) };
		p.TireScreech = s.Make("Tires", parent: car).AddComponent<AudioSource>();
		p.FinisObj = finish.transform;
		p.PosFill = playerFill;
		p.PercentageLabel = s.Widget<UILabel>("Percent");

		var enemyCar = s.Make("EnemyCar", "Enemy");
		enemyCar.transform.position = new Vector3(2, 0, 0);
		s.Enemy = enemyCar.AddComponent<FF_DragAIController>();
		s.EnemyBody = s.Make("Body", "EnemyCar", parent: enemyCar).AddComponent<BoxCollider>();
		var e = s.Enemy;
		e.isBoss = true;
		e.BrakePower = 6;
		e.GearSpeed = new int[6];
		e.Wheeles = s.Wheels(enemyCar);
		e.Anim = s.Make("CarAnim", parent: enemyCar);
		e.Anim.AddComponent<Animation>();
		e.FinisObj = finish.transform;
		e.PosFill = enemyFill;

		s.Score = s.Make("ScoreManager").AddComponent<ScoreManager>();
		s.Timer = s.Make("Timer").AddComponent<RaceTimer>();
		s.Timer.myTimerLabel = s.Widget<UILabel>("TimerLabel");
		var camTarget = s.Make("CamTarget", "CameraTarget");
		camTarget.AddComponent<Animation>();
		var camPivot = s.Make("CamPivot", "CamPivot");
		Entry(camPivot, "CamPivotIdle");
		s.Make("EngineAudio", "EngineAudio").AddComponent<AudioSource>().mute = true;
		s.Make("EnemyAudio", "EnemyAudio").AddComponent<AudioSource>().mute = true;
		Entry(s.Make("PlayerCarEntry", "PlayerCarEntry"), "CarEntry");
		Entry(s.Make("EnemyCarEntry", "EnemyCarEntry"), "CarEntry");

		// The meter object starts hidden and is listed in the Starter's UIContents and myMeter and
		// in the finish line's UIContents.
		var meterObj = s.Make("Meter", show: false);
		s.Meter = meterObj.AddComponent<MeterScript>();
		var m = s.Meter;
		m.GasFill = s.Widget<UISprite>("GasFill");
		m.GasFill.fillAmount = 0.2f;
		m.Needle = s.Make("Needle").transform;
		m.GearLabel = s.Widget<UILabel>("GearLabel");
		m.FillColors = s.Zones;
		// Early, perfect and late, in zone order; Race indexes ShiftUI with the same numbers to
		// print each shift's result.
		m.ShiftUI = new[] { s.Make("EarlyShift", show: false), s.Make("PerfectShift", show: false), s.Make("LateShift", show: false) };
		m.Launch_Zone = s.Make("LaunchZone");
		m.End_Zone = s.Make("EndZone", show: false);
		m.Top_Glow = s.Widget<UISprite>("TopGlow", show: false);
		m.HandbrakeGlow = s.Make("HandbrakeGlow", show: false);
		m.ScoreManager = s.Score.gameObject;

		s.EnemyMeter = s.Make("EnemyMeter").AddComponent<EnemyMeterScript>();
		s.EnemyMeter.GasFill = s.Widget<UISprite>("EnemyGasFill");
		// EnemyMeterScript sets its fill to 0.2 plus RPMNeedleRotation times fill_diff, so 0.2 is
		// the needle's rest before launch.
		s.EnemyMeter.GasFill.fillAmount = 0.2f;
		e.myMeter = s.EnemyMeter;
		e.GasFill = s.EnemyMeter.GasFill;

		s.Pedal = s.Make("GasPedal", show: false).AddComponent<GasPedal>();
		s.Pedal.myMeter = m;

		var gear = s.Make("GearButton", show: false);
		s.Shift = gear.AddComponent<FF_ShiftGear>();
		gear.AddComponent<BoxCollider>();
		s.Shift.myMeter = m;
		s.Shift.MaxGears = 5;
		s.Shift.shiftDelay = 0.3f;
		var effect = gear.AddComponent<GearEffect>();
		effect.CamTarget = camTarget.transform;
		effect.anims = new[] { "GearShake" };
		m.GearButton = gear;

		var nos = s.Make("NosButton", show: false);
		s.Nos = nos.AddComponent<FF_NosButton>();
		nos.AddComponent<Animation>();
		nos.AddComponent<AudioSource>();
		s.Nos.Fillbar = s.Widget<UISprite>("NosFill");
		s.Nos.myMeter = m;
		s.Nos.NosAudio = new AudioClip("Nos");
		s.Nos.NosEffect = s.Make("NosScreenEffect", show: false);
		m.NOS_Button = nos;

		// Index 0 is GO and indexes 1 to 3 are the numbers, so each index matches the count it
		// shows.
		s.Countdown = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			s.Countdown[i] = s.Make(i == 0 ? "GO" : i.ToString(), show: false);
			s.Countdown[i].AddComponent<UILabel>().text = i == 0 ? "GO!" : i.ToString();
		}

		// The Starter sits on the camera object and is the one Continue gets as DragStarter.
		s.Starter = cam.AddComponent<Starter>();
		var st = s.Starter;
		st.countMax = 3;
		st.LabelsObjs = s.Countdown;
		st.UIContents = new[] { s.Pedal.gameObject, meterObj };
		st.NosButton = nos;
		st.GearButton = gear;
		st.myMeter = meterObj;
		st.GasFill = m.GasFill;
		st.EnemyFill = enemyFill;
		st.PlayerFill = playerFill;
		st.FininshLine = finish;
		st.UITimer = s.Timer;
		st.Tutorial = new[] { s.Make("Tutorial1", show: false), s.Make("Tutorial2", show: false), s.Make("Tutorial3", show: false) };

		s.Finish = finish.AddComponent<DragFinishLine>();
		finish.AddComponent<AudioSource>();
		var f = s.Finish;
		f.FinishCam = s.Make("FinishCam", show: false);
		f.myMeter = m;
		f.EnemyMeter = s.EnemyMeter;
		f.MeterSpeed = 60;
		f.WinClip = new AudioClip("Win");
		f.LoseClip = new AudioClip("Lose");
		f.UIContents = new[] { meterObj, gear, nos };
		f.EnemyFill = enemyFill;
		f.PlayerFill = playerFill;
		f.BonusLabel = s.Widget<UILabel>("Bonus");
		f.CopsLabel = s.Widget<UILabel>("Cops");
		f.DriftLabel = s.Widget<UILabel>("Drift");
		f.TotalLabel = s.Widget<UILabel>("Total");
		f.ModsLabel = s.Widget<UILabel>("Mods");
		f.FinishTitle = s.Widget<UILabel>("FinishTitle");
		f.GoldLabel = s.Widget<UILabel>("Gold");
		f.scoreManager = s.Score;
		f.FinishMenu = s.Make("FinishMenu", show: false);
		f.RewardScreen = s.Make("RewardScreen", show: false);
		f.TitleMain = s.Make("TitleMain", show: false);
		f.Totalbase = s.Make("Totalbase", show: false);
		f.GoldBase = s.Make("GoldBase", show: false);
		f.NosEffect = p.NosEffect[0];
		f.mainCam = cam;

		// Advertisement.Initialize marks ads ready, a frame later, only for a non-empty
		// UnityGameID.
		var ads = s.Make("Interstitial Ad").AddComponent<AdManager>();
		ads.InterstitialID = "drag-interstitial";
		ads.UnityGameID = "drag-game";

		var details = s.Make("MissionDetails");
		details.AddComponent<Animation>();
		var panel = details.AddComponent<AnimSpeed>();
		panel.Anim = "PanelIn";
		panel.Speed = 1;
		panel.RevSpeed = 1;
		// Program sends OnClick to this object after the first step, with the panel and the
		// Starter already set.
		s.Continue = s.Make("Continue").AddComponent<RaceContinue>();
		s.Continue.myMain = panel;
		s.Continue.isDrag = true;
		s.Continue.DragStarter = st;

		foreach (var go in s.shown) go.SetActive(true);
		return s;
	}

	// The shift button can be tapped and the needle shows the zone (0 early, 1 perfect, 2 late).
	public bool ShiftReady(int zone)
	{
		// Worked example: with zone 1, a fill of 0.74 passes the range test because 0.7314 < 0.74
		// < 0.76. The call is still true only if GasFill is tinted Zones[1], the gear button is
		// active with its collider enabled, and no gear change is under way. Fills from 0.731 to
		// 0.7314, exactly 0.76, or at most 0.662 match no zone, and a zone outside 0 to 2 throws.
		float fill = Meter.GasFill.fillAmount;
		bool inZone = new[] { fill > 0.662f && fill < 0.731f, fill > 0.7314f && fill < 0.76f, fill > 0.76f }[zone];
		return Shift.gameObject.activeInHierarchy && Shift.GetComponent<BoxCollider>().enabled && !Meter.changingGear
			&& inZone && Meter.GasFill.color == Zones[zone];
	}

	// A car past the line touches its trigger, as physics would tell it.
	public void Trigger(Collider body) => Finish.SendMessage("OnTriggerEnter", body);
}
