using UnityEngine;

// The race and mission data that the mission, series and lobby buttons hand on to the race scenes.
public static class GameManager
{
	public static string GameType;
	public static string RaceTitle;
	public static string RaceDetail;
	public static string MissionName;
	public static int MissionIndex;
	public static int myBonus;
	public static int EnemyPR;
	public static bool isGold;
	public static int GoldAmount;
	public static bool AlreadyPlayed;
	public static bool isSeries;
	public static bool RewardBluePrint;
	public static string BPCarName;
	public static string BPDisplayName;
	public static int MissionTime;
	public static string MissionTimeLabel;
	public static int DeliveryHealth;
	public static bool FromStory;
	public static bool FromSeries;
	public static bool FromMultiplayer;
}
