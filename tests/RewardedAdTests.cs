/*
 * Checks the rewarded-ad popups that lease a car or pay cash and gold. It covers which ad network
 * serves each request, what each finished ad pays into ObscuredPrefs, and when the no-ads panel
 * shows instead. Each payout is asserted a frame after ShowRewarded.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class RewardedAdTests : Scene
{
	[Fact]
	public void A_watched_ad_leases_the_series_car_through_AdMob_or_Unity_Ads_and_no_ad_shows_no_ads()
	{
		var lease = On(Wire(Off<LeaseReward>(), "RewardedID", "lease-unit", "RewardMain", Obj("LeaseMain")));
		// The first request only shows the no-ads panel and saves no lease. After a further frame,
		// the next request plays a Google ad that leases the GTR twice (GTRLease = 2).
		lease.SendMessage("GetName", "GTR");
		Host.Frame();
		lease.ShowRewarded();
		Assert.True(lease.NoAds.activeSelf);
		Assert.False(ObscuredPrefs.HasKey("GTRLease"));

		lease.NoAds.SetActive(false);
		Host.Frame();
		lease.ShowRewarded();
		Assert.Equal(1, RewardBasedVideoAd.Instance.shown);
		Host.Frame();
		Assert.Equal(2, ObscuredPrefs.GetInt("GTRLease"));
		Assert.True(lease.RewardReceived.activeSelf && !lease.RewardMain.activeSelf);

		// The garage loaded again: only the new popup hears the ad, which loads again once on its close.
		SceneManager.LoadScene("Garage");
		lease = On(Wire(Off<LeaseReward>(), "RewardedID", "lease-unit", "CarName", "Supra", "RewardMain", Obj("LeaseMain")));
		Step(0.04f);
		int loads = RewardBasedVideoAd.Instance.loads;
		lease.ShowRewarded();
		Assert.Equal(loads + 2, RewardBasedVideoAd.Instance.loads);
		Host.Reset();

		// With an empty RewardedID no Google ad plays. Unity Ads serves the request instead and
		// still pays two Supra leases.
		lease = On(Wire(Off<LeaseReward>(), "RewardedID", "", "CarName", "Supra", "RewardMain", Obj("LeaseMain")));
		Step(0.1f);
		lease.ShowRewarded();
		Assert.Equal(0, RewardBasedVideoAd.Instance.shown);
		Assert.Equal(1, Advertisement.shown);
		Assert.Equal(2, ObscuredPrefs.GetInt("SupraLease"));
		Assert.True(lease.RewardReceived.activeSelf && !lease.NoAds.activeSelf);
	}

	[Fact]
	public void Cash_ads_alternate_networks_and_pay_2000_gold_is_paid_once_until_later_starts()
	{
		var credits = Wire(Obj("CreditManager").AddComponent<CreditManager>());
		var reward = On(Wire(Off<UnityReward>(), "RewardedID", "cash-unit", "RewardMain", Obj("RewardMain")));
		// Cash requests alternate networks (Google, Unity, Google), and each pays 2000, for totals
		// of 2000, 4000 and 6000.
		Step(0.1f);
		reward.ShowRewarded();
		Host.Frame();
		Assert.Equal((1, 0), (RewardBasedVideoAd.Instance.shown, Advertisement.shown));
		Assert.Equal(2000, ObscuredPrefs.GetInt("Money"));
		Assert.Equal("2000", credits.MoneyLabel.text);
		Assert.True(reward.RewardReceived.activeSelf);
		reward.ShowRewarded();
		Assert.Equal((1, 1), (RewardBasedVideoAd.Instance.shown, Advertisement.shown));
		Assert.Equal("4000", credits.MoneyLabel.text);
		Host.Frame();
		reward.ShowRewarded();
		Host.Frame();
		Assert.Equal((2, 1), (RewardBasedVideoAd.Instance.shown, Advertisement.shown));
		Assert.Equal(6000, ObscuredPrefs.GetInt("Money"));

		// Gold pays 5 once. The second request shows the no-ads panel and hides the reward panel.
		reward.ShowGoldRewarded();
		Host.Frame();
		Assert.Equal(5, ObscuredPrefs.GetInt("Gold"));
		Assert.Equal("5", credits.GoldLabel.text);
		reward.ShowGoldRewarded();
		Host.Frame();
		Assert.Equal(5, ObscuredPrefs.GetInt("Gold"));
		Assert.True(reward.NoAds.activeSelf && !reward.RewardMain.activeSelf);

		Object.Destroy(reward.gameObject);
		// With GameStarted at 4, a new popup pays gold again (5 → 10), and the request adds two ad
		// loads.
		ObscuredPrefs.SetInt("GameStarted", 4);
		reward = On(Wire(Off<UnityReward>(), "RewardedID", "cash-unit"));
		Step(0.1f);
		int loads = RewardBasedVideoAd.Instance.loads;
		reward.ShowGoldRewarded();
		Assert.Equal(loads + 2, RewardBasedVideoAd.Instance.loads);
		Host.Frame();
		Assert.Equal(10, ObscuredPrefs.GetInt("Gold"));
	}
}
