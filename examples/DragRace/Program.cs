/*
 * Runs one drag race from the command line. Main reads the arguments and sets the prefs and
 * GameManager fields that a garage and mission button would. It builds the strip and presses
 * Continue, then steps frames while Race plays the player's pedal, shift and NOS taps and reports
 * crossings. Afterwards it prints the finish labels, saves the score and prints what was stored.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;

// Plays one drag race: dotnet run --project examples/DragRace -- <player PR> <enemy PR> <early|perfect|late>
public static class Program
{
	public static int Main(string[] args)
	{
		int playerPR = 320, enemyPR = 300;
		// The third argument picks zone 0, 1 or 2, with perfect when it is absent; any other word
		// gives -1.
		int zone = Array.IndexOf(new[] { "early", "perfect", "late" }, args.Length > 2 ? args[2] : "perfect");
		// && binds tighter than ||, so a number is parsed only when its argument is present, and
		// 320 or 300 stays otherwise; bad input exits with code 2.
		if (zone < 0 || args.Length > 0 && !int.TryParse(args[0], out playerPR) || args.Length > 1 && !int.TryParse(args[1], out enemyPR))
		{ Console.Error.WriteLine("usage: <player PR> <enemy PR> <early|perfect|late>"); return 2; }

		Host.Reset();
		ObscuredPrefs.SetString("ShowTut", "Done");
		// The key is the car name plus CarPR, matching Build's default car BRZ.
		ObscuredPrefs.SetInt("BRZCarPR", playerPR);
		ObscuredPrefs.SetInt("Money", 1000);
		// The mission button's part.
		GameManager.GameType = "Race";
		GameManager.MissionName = "DragMission1";
		GameManager.MissionIndex = 0;
		GameManager.myBonus = 2500;
		GameManager.EnemyPR = enemyPR;
		GameManager.isGold = false;
		GameManager.isSeries = false;
		GameManager.AlreadyPlayed = false;

		var strip = DragStrip.Build();
		Console.WriteLine($"Drag race: your PR {playerPR} against {enemyPR}, shifting in the {args.ElementAtOrDefault(2) ?? "perfect"} zone");
		Host.Step(1);
		strip.Continue.SendMessage("OnClick");
		var race = new Race(strip, zone);
		for (int frame = 0; frame < 6000 && !race.Over; frame++) { race.Play(); Host.Frame(); }

		var f = strip.Finish;
		Console.WriteLine($"{f.FinishTitle.text}: bonus {f.BonusLabel.text}, cops {f.CopsLabel.text}, mods {f.ModsLabel.text}, total {f.TotalLabel.text}");
		f.SaveScore();
		Console.WriteLine($"Money {ObscuredPrefs.GetInt("Money")}, ModPoints {ObscuredPrefs.GetInt("ModPoints")}, CurrentMission {ObscuredPrefs.GetInt("CurrentMission")}, " +
			$"DragMission1 \"{ObscuredPrefs.GetString("DragMission1")}\"");
		Console.WriteLine(f.RewardScreen.activeSelf ? "Reward screen" : $"Back to {LoadLevel.LevelName} through {Application.loadedLevelName}");
		foreach (var l in UnityEngine.Debug.logged.Where(l => l.StartsWith("Exception"))) Console.Error.WriteLine(l);
		return 0;
	}
}

// The player's thumbs and the physics' triggers, one frame at a time.
public class Race
{
	readonly DragStrip s;
	readonly int zone;
	/// <summary>
	/// Slots 0 to 3 follow the countdown labels, and 4 to 6 the early, perfect and late results.
	/// </summary>
	readonly bool[] seen = new bool[8];
	bool pressing, playerIn, enemyIn, nosUsed;
	int shifts;
	/// <summary>
	/// -1 means not yet: over becomes the time the player crossed, and pedalShown the time the
	/// pedal appeared.
	/// </summary>
	float over = -1, pedalShown = -1;

	public Race(DragStrip strip, int zone) { s = strip; this.zone = zone; }
	/// <summary>
	/// A player crossing at 12.0 s makes Over true on the first frame after 13.5 s.
	/// </summary>
	public bool Over => over >= 0 && Time.time > over + 1.5f;

	public void Play()
	{
		for (int i = 3; i >= 0; i--)
			if (Shows(s.Countdown[i], i)) Console.WriteLine($"{Time.time,6:0.00}s  {s.Countdown[i].GetComponent<UILabel>().text}");
		for (int i = 0; i < 3; i++)
			if (Shows(s.Meter.ShiftUI[i], 4 + i))
				Console.WriteLine($"{Time.time,6:0.00}s  {new[] { "Early", "Perfect", "Late" }[i]} {(s.Shift.currentGear == 0 ? "launch" : "shift, gear " + s.Meter.GearLabel.text)}");
		bool pedal = s.Pedal.gameObject.activeInHierarchy;
		if (!pedal) pedalShown = -1;
		else if (pedalShown < 0) pedalShown = Time.time;
		if (pedal && Time.time > pedalShown + 0.3f) Rev();
		else if (s.Player.move && !playerIn) Drive();
		Cross();
	}

	bool Shows(GameObject go, int i)
	{
		// True only on the frame an object becomes active; once it hides, the slot clears, so a
		// later appearance is reported again.
		bool now = go.activeSelf && !seen[i];
		seen[i] = go.activeSelf;
		return now;
	}

	// Before launch, once the pedal's own first rev is over: keep the needle in the chosen zone.
	void Rev()
	{
		float fill = s.Meter.GasFill.fillAmount;
		float low = new[] { 0.514f, 0.54f, 0.6f }[zone], high = new[] { 0.532f, 0.57f, 0.79f }[zone];
		// With perfect, the pedal is pressed below 0.54 and held until the fill reaches 0.57, then
		// released until it drops below 0.54 again; OnPress is sent only when that changes.
		bool press = pressing ? fill < high : fill < low;
		if (press != pressing) { s.Pedal.SendMessage("OnPress", press); pressing = press; }
	}

	void Drive()
	{
		if (s.ShiftReady(zone))
		{
			s.Shift.SendMessage("OnClick");
			// NOS fires once, at the second shift, and only if its button is active then.
			if (++shifts == 2 && s.Nos.gameObject.activeInHierarchy && !nosUsed)
			{
				s.Nos.SendMessage("OnClick");
				nosUsed = true;
				Console.WriteLine($"{Time.time,6:0.00}s  NOS!");
			}
		}
	}

	void Cross()
	{
		// The opponent is checked first, so if both cross on one frame its trigger goes first;
		// only the player's crossing sets over.
		if (!enemyIn && s.Enemy.transform.position.z >= s.Length)
		{
			enemyIn = true;
			Console.WriteLine($"{Time.time,6:0.00}s  The opponent crosses the line");
			s.Trigger(s.EnemyBody);
		}
		if (!playerIn && s.Player.transform.position.z >= s.Length)
		{
			playerIn = true;
			Console.WriteLine($"{Time.time,6:0.00}s  You cross the line ({s.Timer.myTimerLabel.text})");
			s.Trigger(s.PlayerBody);
			over = Time.time;
		}
	}
}
