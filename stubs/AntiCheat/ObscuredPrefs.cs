// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: the same calls, kept plainly in PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
		public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
		public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);
		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
	}
}
