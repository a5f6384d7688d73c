/*
 * Keeps one Google Mobile Ads interstitial loaded and shows it, or a Unity Ads video, on request.
 * Awake keeps the object across scene loads. Start initializes Unity Ads and asks for the first
 * interstitial. ShowBanner shows the interstitial only once it has loaded, then requests a fresh
 * one at once.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

// On the "Interstitial Ad" object: full-screen ads between screens, kept across scenes.
[System.Serializable]
public class AdManager : MonoBehaviour {

	public string InterstitialID;
	public string UnityGameID;
	public string UnityPlacement = "video";
	private InterstitialAd interstitial;

	public virtual void Awake ()
	{
		Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void Start ()
	{
		Advertisement.Initialize(UnityGameID, false);
		RequestInterstitial();
	}

	public virtual void RequestInterstitial ()
	{
		interstitial = new InterstitialAd(InterstitialID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public virtual void ShowBanner ()
	{
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
			RequestInterstitial();
		}
	}

	public virtual void ShowUnityBanner ()
	{
		if (Advertisement.IsReady(UnityPlacement))
			Advertisement.Show(UnityPlacement);
	}
}
