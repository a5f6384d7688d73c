// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: plain, no network. Ready
// from the frame after Initialize with a game id; every ad shown finishes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool ready;
		// How many ads were shown.
		public static int shown;

		internal static void Reset() { ready = false; shown = 0; }

		public static void Initialize(string gameId, bool testMode = false)
		{
			if (!string.IsNullOrEmpty(gameId)) StandIn.Host.Later(() => ready = true);
		}

		public static bool IsReady(string placementId = null) => ready;

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			if (!ready) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
			shown++;
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
