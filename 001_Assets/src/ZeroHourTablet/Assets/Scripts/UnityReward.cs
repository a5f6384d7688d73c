/*
 * Grants in-game currency for rewarded videos: ShowRewarded pays Money and ShowGoldRewarded pays
 * Gold, and the isGold flag carries that choice to the payout. Money requests alternate their
 * preferred network between Google Mobile Ads and Unity Ads through the RewardAd_Status key,
 * falling back to the other network when the preferred one is not ready. Google callbacks only set
 * flags, and Update then sends AddReward to the CreditManager object. Unity Ads outcomes are paid
 * directly in HandleShowResult by adding to the ObscuredPrefs totals. Gold is gated by the
 * GoldRewarded key, which Start clears once GameStarted exceeds 3.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;


public class UnityReward : MonoBehaviour
{

    private RewardBasedVideoAd rewardBasedVideoAd;
    /// <summary>
    /// Looked up by name in Start, replacing any inspector value; it receives the AddReward and
    /// UpdateCredits messages.
    /// </summary>
    public GameObject creditManager;
    private bool isRewarded = false;
    public GameObject NoAds;
    public string RewardedID;
    private bool adClosed = false;
    public GameObject RewardReceived;
    /// <summary>
    /// Set just before each show and read when the reward is paid, so a payout follows the most
    /// recent request type.
    /// </summary>
    private bool isGold = false;
    public GameObject RewardMain; 


    // Use this for initialization
    void Start()
    {
        creditManager = GameObject.Find("CreditManager");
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

        // When GameStarted is above 3, every run of Start resets the gold gate to 0, allowing
        // another gold video. At 3 or below, the gate keeps its stored value.
        if (ObscuredPrefs.GetInt("GameStarted") > 3)
        {
            ObscuredPrefs.SetInt("GoldRewarded", 0);
        }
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
        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), RewardedID);
    }

    public void RewardPlayer()
    {
        // Passes isGold as the message argument; the amount granted on this Google path is decided
        // by the receiver.
        creditManager.SendMessage("AddReward",isGold);
    }

    public void ShowRewarded()
    {
        // With no stored key, only Google is tried, with no Unity fallback and no NoAds panel, and
        // the status is then set to 1.
        if (ObscuredPrefs.HasKey("RewardAd_Status"))
        {
            // Status 0 prefers Google and falls back to Unity. The status flips to 1 whether or
            // not an ad was actually shown, so the calls go: no key to Google, then Unity first,
            // then Google first, and so on.
            if (ObscuredPrefs.GetInt("RewardAd_Status") == 0)
            {
                // Show Admob

                if (rewardBasedVideoAd.IsLoaded())
                {
                    // Removing before adding keeps exactly one subscription, so one reward event
                    // sets the flag once.
                    rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
                    rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
                    isGold = false;
                    rewardBasedVideoAd.Show();
                    LoadRewared();
                }
                else if (Advertisement.IsReady())
                {
                    isGold = false;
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
                ObscuredPrefs.SetInt("RewardAd_Status", 1);
            }
            else if (ObscuredPrefs.GetInt("RewardAd_Status") == 1)
            {
                // Show Unity
                if (Advertisement.IsReady())
                {
                    isGold = false;
                    Advertisement.Show("rewardedVideo", new ShowOptions
                    {
                        resultCallback = HandleShowResult
                    });
                }
                else if (rewardBasedVideoAd.IsLoaded())
                {
                    rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
                    rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
                    isGold = false;
                    rewardBasedVideoAd.Show();
                    LoadRewared();
                }
                else
                {
                    //Don't show any ad
                    NoAds.SetActive(true);
                }
                ObscuredPrefs.SetInt("RewardAd_Status", 0);
            }
        }
        else
        {
            //Show Admob
            if (rewardBasedVideoAd.IsLoaded())
            {
                rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
                rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
                isGold = false;
                rewardBasedVideoAd.Show();
                LoadRewared();
            }
            ObscuredPrefs.SetInt("RewardAd_Status", 1);
        }
    }

    public void ShowGoldRewarded()
    {
        
        // A missing key behaves like 0, except that both branches set the gate to 1 only when an
        // ad actually starts.
        if (ObscuredPrefs.HasKey("GoldRewarded"))
        {
            
            if (ObscuredPrefs.GetInt("GoldRewarded") == 0)
            {
                if (rewardBasedVideoAd.IsLoaded())
                {
                    rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
                    rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
                    isGold = true;
                    
                    rewardBasedVideoAd.Show();
                    LoadRewared();
                    // The gate closes only once a video is shown; in the NoAds case it stays 0, so
                    // the player can try again.
                    ObscuredPrefs.SetInt("GoldRewarded", 1);
                }
                else if (Advertisement.IsReady())
                {
                    isGold = true;
                    Advertisement.Show("rewardedVideo", new ShowOptions
                    {
                        resultCallback = HandleShowResult
                    });
                    ObscuredPrefs.SetInt("GoldRewarded", 1);
                }
                else
                {
                    //Don't show any ad
                    NoAds.SetActive(true);
                    RewardMain.SetActive(false);
                }
                // Saves the current time as the string form of DateTime.ToBinary, whether or not
                // an ad was shown.
                ObscuredPrefs.SetString("PreviousDay", DateTime.Now.ToBinary().ToString());

            }
            else if (ObscuredPrefs.GetInt("GoldRewarded") == 1)
            {
                
                NoAds.SetActive(true);
                RewardMain.SetActive(false);

            }

        }
        else
        {
            if (rewardBasedVideoAd.IsLoaded())
            {
                rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
                rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
                isGold = true;
                
                rewardBasedVideoAd.Show();
                LoadRewared();
                ObscuredPrefs.SetInt("GoldRewarded", 1);
            }
            else if (Advertisement.IsReady())
            {
                isGold = true;
                Advertisement.Show("rewardedVideo", new ShowOptions
                {
                    resultCallback = HandleShowResult
                });
                ObscuredPrefs.SetInt("GoldRewarded", 1);
            }
            else
            {
                //Don't show any ad
                NoAds.SetActive(true);
                RewardMain.SetActive(false);
            }
            ObscuredPrefs.SetString("PreviousDay", DateTime.Now.ToBinary().ToString());
        }
        
    }


    //ADS STUFF
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Retries the load after a failure, so a video can be ready for the next show call.
    /// </summary>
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

        isRewarded = true;
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Pays out only when both flags are set, then clears them together, so one close plus one
    /// reward gives one payout.
    /// </summary>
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

    /// <summary>
    /// Unity Ads path: a finished view pays directly here, while Skipped and Failed only log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                //Rewarded
                creditManager = GameObject.Find("CreditManager");
                if (!isGold)
                {
                    // Adds 2000 to the stored Money, so 500 becomes 2500; the gold branch adds 5
                    // Gold instead.
                    int money = ObscuredPrefs.GetInt("Money");
                    money += 2000;
                    ObscuredPrefs.SetInt("Money", money);
                    
                }
                else
                {
                    int gold = ObscuredPrefs.GetInt("Gold");
                    gold += 5;
                    ObscuredPrefs.SetInt("Gold", gold);
                }
                // Sent only after the new total has been written to ObscuredPrefs.
                creditManager.SendMessage("UpdateCredits");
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

}
