/*
 * Grants a car lease for watching a rewarded video: it stores 2 under the key CarName + "Lease" in
 * ObscuredPrefs and swaps the RewardMain panel for RewardReceived. ShowRewarded plays the
 * preloaded Google Mobile Ads video if one is ready. Failing that it plays a Unity Ads video, and
 * failing both it shows NoAds. Google callbacks only set flags, and Update grants the lease once
 * both the closed and rewarded flags are set. Unity Ads outcomes are granted directly in
 * HandleShowResult. GetName must run before the grant, since the key is built from CarName at that
 * moment.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;


public class LeaseReward : MonoBehaviour
{

    /// <summary>
    /// Shared singleton: the handlers added in Start are removed in OnDestroy, otherwise it would
    /// keep invoking them after this component is gone.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideoAd;
    /// <summary>
    /// Set by HandleOnAdRewarded, while adClosed is set by HandleOnAdClosed; Update grants only
    /// when both are true and then clears both together.
    /// </summary>
    private bool isRewarded = false;
    public GameObject NoAds;
    public string RewardedID;
    private bool adClosed = false;
    public GameObject RewardReceived;
    public GameObject RewardMain;
    public string CarName;


    // Use this for initialization
    void Start()
    {
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        
        
        
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
        rewardBasedVideoAd.OnAdClosed += HandleOnAdClosed;
        rewardBasedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdOpening += HandleOnAdOpening;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdStarted += HandleOnAdStarted;
        LoadRewared();
    }

    void OnDestroy()
    {
        rewardBasedVideoAd.OnAdClosed -= HandleOnAdClosed;
        rewardBasedVideoAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
        rewardBasedVideoAd.OnAdLoaded -= HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdOpening -= HandleOnAdOpening;
        rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdStarted -= HandleOnAdStarted;
    }

    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdStarted;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<Reward> OnAdRewarded;
        
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public void LoadRewared()
    {
        // Requests the next video for the RewardedID ad unit; it is called at start, after each
        // show, after each close and after each failed load, so an ad is usually queued.
        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), RewardedID);
    }

    public void RewardPlayer()
    {
		// For a CarName of "GT" the key written is "GTLease".
		ObscuredPrefs.SetInt(CarName+"Lease",2);
    }

    public void ShowRewarded()
    {

        if (rewardBasedVideoAd.IsLoaded())
        {
            // Removing before adding leaves exactly one subscription even though Start already
            // added one, so a single reward event sets the flag once.
            rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
            rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
            rewardBasedVideoAd.Show();
            LoadRewared();
        }
        else if (Advertisement.IsReady())
        {
            // Unity Ads path: the outcome goes to HandleShowResult, not to the flags that Update
            // checks.
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = HandleShowResult
            });
        }
        else
        {
            
            //Don't show any ad
            NoAds.SetActive(true);
            
        }
       
    }


    //ADS STUFF
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        LoadRewared();
    }
    

    public void HandleOnAdOpening(object sender, EventArgs args)
    {
    }

    public void HandleOnAdStarted(object sender, EventArgs args)
    {
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        adClosed = true;
        LoadRewared();
    }

    public void HandleOnAdRewarded(object sender, Reward args)
    {
        // This can arrive before or after the close event, which is why the grant waits in Update
        // until both flags are set.
        isRewarded = true;
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }

    void Update()
    {
        if (adClosed)
        {
            if (isRewarded)
            {
                RewardPlayer();
                isRewarded = false;
                adClosed = false;
                RewardReceived.SetActive(true);
                RewardMain.SetActive(false);
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view grants the lease; Skipped and Failed just log.
            case ShowResult.Finished:
                //Rewarded
			ObscuredPrefs.SetInt(CarName+"Lease",2);
                RewardReceived.SetActive(true);
                RewardMain.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Video Load Failed");
                break;
        }
    }

	public void GetName(string carname){
		CarName = carname;
	}
}
