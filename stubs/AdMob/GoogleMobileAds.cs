// Stand-in for AdMob (GoogleMobileAds.Api), an ad service: plain, no network. An ad loads on the
// next frame (an empty ad unit id fails then instead); showing it runs its events at once.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class Reward : EventArgs
	{
		/// <summary>
		/// Fixed values: every reward in this stub is 1 of type "coins", while AdMob gives the type
		/// and amount set for the ad unit.
		/// </summary>
		public string Type = "coins";
		public double Amount = 1;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd instance;
		bool loaded;
		public int shown, loads;

		public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loads++;
			StandIn.Host.Later(() =>
			{
				if (string.IsNullOrEmpty(adUnitId)) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
				else { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
			});
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			shown++;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		// How many interstitials were shown.
		public static int shown;
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		/// <summary>
		/// This interstitial raises no load, open or close events, unlike AdMob's InterstitialAd,
		/// which has them.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			StandIn.Host.Later(() => loaded = !string.IsNullOrEmpty(adUnitId));
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			shown++;
		}
	}
}
