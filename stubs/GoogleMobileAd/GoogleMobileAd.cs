// Stand-in for the Google Mobile Ads plug-in: no ad network here. A load completes after 2 s of
// game time and fires its loaded event (or its failed event while a test has set noFill); a shown
// ad is used up. Each step prints one line.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
	bool visible = true;
	public int id { get; internal set; }
	public void Show() { if (!visible) GoogleMobileAd.Log("banner " + id + " shown"); visible = true; }
	public void Hide() { if (visible) GoogleMobileAd.Log("banner " + id + " hidden"); visible = false; }
}

public static class GoogleMobileAd
{
	/// <summary>A test's switch: the network has no ad to serve, so loads fail.</summary>
	internal static bool noFill;
	static int bannerCount;
	static bool interstitialLoading, videoLoading;

	public static bool IsInited { get; private set; }
	public static bool IsInterstitialReady { get; private set; }
	public static bool IsRewardedVideoReady { get; private set; }

	public static event Action OnInterstitialLoaded = delegate { };
	public static event Action OnInterstitialFailedLoading = delegate { };
	public static event Action OnInterstitialClosed = delegate { };
	public static event Action OnRewardedVideoLoaded = delegate { };
	public static event Action<string, int> OnRewarded = delegate { };
	public static event Action OnRewardedVideoAdClosed = delegate { };
	public static event Action<int> OnRewardedVideoAdFailedToLoad = delegate { };
	public static event Action OnRewardedVideoStarted = delegate { };
	public static event Action OnRewardedVideoAdOpened = delegate { };

	public static void Init() { IsInited = true; Log("initialised"); }

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		var banner = new GoogleMobileAdBanner { id = ++bannerCount };
		Log("banner " + banner.id + " (" + size + ") shown at " + anchor);
		return banner;
	}

	public static void DestroyBanner(int id) { Log("banner " + id + " destroyed"); }

	public static void LoadInterstitialAd()
	{
		if (interstitialLoading) return;
		interstitialLoading = true;
		Log("interstitial loading");
		Host.After(2, () => {
			interstitialLoading = false;
			if (noFill) { Log("interstitial failed to load"); OnInterstitialFailedLoading(); return; }
			IsInterstitialReady = true;
			Log("interstitial loaded");
			OnInterstitialLoaded();
		});
	}

	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady) return;
		IsInterstitialReady = false;
		Log("interstitial shown and closed");
		OnInterstitialClosed();
	}

	public static void LoadRewardedVideo()
	{
		if (videoLoading) return;
		videoLoading = true;
		Log("rewarded video loading");
		Host.After(2, () => {
			videoLoading = false;
			if (noFill) { Log("rewarded video failed to load"); OnRewardedVideoAdFailedToLoad(3); return; }
			IsRewardedVideoReady = true;
			Log("rewarded video loaded");
			OnRewardedVideoLoaded();
		});
	}

	/// <summary>The viewer watches it to its end.</summary>
	public static void ShowRewardedVideo()
	{
		if (!IsRewardedVideoReady) return;
		IsRewardedVideoReady = false;
		Log("rewarded video shown and closed");
		OnRewardedVideoAdOpened();
		OnRewardedVideoStarted();
		OnRewarded("reward", 1);
		OnRewardedVideoAdClosed();
	}

	internal static void Log(string line) { Debug.Log("GoogleMobileAd: " + line); }

	internal static void Reset()
	{
		noFill = IsInited = IsInterstitialReady = IsRewardedVideoReady = interstitialLoading = videoLoading = false;
		bannerCount = 0;
		OnInterstitialLoaded = OnInterstitialFailedLoading = OnInterstitialClosed = OnRewardedVideoLoaded = delegate { };
		OnRewardedVideoAdClosed = OnRewardedVideoStarted = OnRewardedVideoAdOpened = delegate { };
		OnRewarded = delegate { };
		OnRewardedVideoAdFailedToLoad = delegate { };
	}
}
