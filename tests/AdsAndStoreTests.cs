/*
 * Checks in-app purchases, banners, interstitials and rewarded videos through World's helpers.
 * Each test starts a scene and advances game time with Wait. It then checks printed lines, saved
 * preferences and the static state of JCBridge, GoogleMobileAd and GamePlayUIManager. Purchases
 * are expected to be refused until Paid is called, and GoogleMobileAd.noFill makes ad loads fail
 * until it is cleared.
 */
using UnityEngine;
using Xunit;

public class AdsAndStoreTests : World
{
	static ButtonHandler Buttons { get { return Get<ButtonHandler>(); } }

	/// <summary>
	/// Plays level2 for the given seconds, forces a win with 3200 points, then waits 5 seconds for
	/// the win sequence. With level2's minimum of 2100, 3200 beats 3100 and so earns the three star
	/// sounds callers expect. The seconds played decide whether the gap between ads has passed.
	/// </summary>
	void WinAfter (float seconds)
	{
		Start("level2");
		Wait(seconds);
		GamePlayUIManager.score = 3200;
		GamePlayUIManager.WIN_STATUS = 1;
		GamePlayUIManager.instance.ShowGameWinALert();
		Wait(5);
	}

	[Fact]
	public void RemoveAdsPurchaseOnlyWhenPaid ()
	{
		Start("FirstScene");
		Buttons.onRemoveAds();
		// The second click comes before any response, and only one purchase is expected to start.
		Buttons.onRemoveAds();
		Wait(0.1f);
		Assert.Equal(1, Count("Try buing1"));
		Assert.Contains("purchase remove_ads not paid", Printed);
		// A refused purchase leaves the response at -1, ads on, and nothing saved.
		Assert.Equal((-1, 0, 0), (JCBridge.inAppResponse, JCBridge.isAdsRemovedVal, Pref("isAdsRemoved")));
		Assert.DoesNotContain("destroyed", Printed);

		Paid();
		Buttons.onRemoveAds();
		Wait(0.1f);
		// Once paid, the response becomes 0, the flag and saved preference become 1, and the shown
		// banner is destroyed once.
		Assert.Equal((0, 1, 1), (JCBridge.inAppResponse, JCBridge.isAdsRemovedVal, Pref("isAdsRemoved")));
		Assert.Equal(1, Count("banner 1 destroyed"));
		// A click after ads are removed starts no purchase, so the count stays at the two
		// purchases begun.
		Buttons.onRemoveAds();
		Assert.Equal(2, Count("Try buing1"));
	}

	[Fact]
	public void ProductNumbersAre1Based ()
	{
		Start("FirstScene");
		// Number 4 maps to bike_4, with no offset; number 7 is expected to start no purchase,
		// leaving the single attempt.
		JCBridge.BuyInAppNumber(4);
		Wait(0.1f);
		Assert.Contains("purchase bike_4 not paid", Printed);
		JCBridge.BuyInAppNumber(7);
		Assert.Equal(1, Count("Try buing"));
	}

	[Fact]
	public void BannerHidesAndShowsAndVideosLoad ()
	{
		Start("FirstScene");
		Assert.Contains("banner 1 (SMART_BANNER) shown at LowerCenter", Printed);
		JCBridge.HideBannerAd();
		Wait(0.5f);
		Assert.Equal(1, Count("banner 1 hidden"));
		JCBridge.ShowBannerAd();
		Wait(0.5f);
		Assert.Contains("banner 1 shown", Printed);
		Assert.Equal(1, Count("banner 1 hidden"));
		// By now both ads have loaded; launching the rewarded video marks the reward as due at
		// once and starts the second load.
		Wait(2);
		Assert.True(GoogleMobileAd.IsInterstitialReady && GoogleMobileAd.IsRewardedVideoReady);
		JCBridge.LaunchRewardVideoAd();
		Assert.Equal(JCBridge.RewardVideoStatus.giveReward, JCBridge.rewardVideoStatus);
		Assert.Equal(2, Count("rewarded video loading"));
	}

	[Fact]
	public void AWinShowsTheReadyInterstitialThenThePanelOnce ()
	{
		// Eleven seconds of play pass the gap, so the ready interstitial shows, is reloaded (two
		// loads in all), and the win panel still follows.
		WinAfter(11);
		Assert.Equal(1, Count("interstitial shown"));
		Assert.Equal(2, Count("interstitial loading"));
		Assert.Equal(3, Count("plays star once"));
		Assert.Equal("You Win !", TextOf("Heading"));
	}

	[Fact]
	public void TheInterstitialWaitsForTheGapBetweenAds ()
	{
		// After only 3 seconds the gap has not passed, so no interstitial shows, though the stars
		// still do.
		WinAfter(3);
		Assert.Equal(0, Count("interstitial shown"));
		Assert.Equal(3, Count("plays star once"));
	}

	[Fact]
	public void RemovedAdsMakeNoBannerAndNoInterstitial ()
	{
		// Saved before the scene starts, so no ad is ever made.
		PlayerPrefs.SetInt("isAdsRemoved", 1);
		WinAfter(11);
		Assert.DoesNotContain("banner", Printed);
		Assert.DoesNotContain("interstitial", Printed);
		Assert.Equal(3, Count("plays star once"));
	}

	[Fact]
	public void MissingAdsReloadEvery15Seconds ()
	{
		GoogleMobileAd.noFill = true;
		Start("FirstScene");
		// The load fails within 3 seconds; with fill restored, nothing is ready at 14 seconds and
		// both ads are by 18, consistent with a retry 15 seconds after the failure.
		Wait(3);
		Assert.Contains("rewarded video failed to load", Printed);
		GoogleMobileAd.noFill = false;
		Wait(11);
		Assert.False(GoogleMobileAd.IsRewardedVideoReady || GoogleMobileAd.IsInterstitialReady);
		Wait(4);
		Assert.True(GoogleMobileAd.IsRewardedVideoReady && GoogleMobileAd.IsInterstitialReady);
	}

	[Fact]
	public void ALateInterstitialCloseAfterACheckpointRestartShowsNoPanel ()
	{
		Start("level2");
		Wait(11);
		GamePlayUIManager.WIN_STATUS = 1;
		// The win alert, then a checkpoint restart, then the interstitial; the ad arriving after
		// the restart must not bring up WinMenu.
		GamePlayUIManager.instance.ShowGameWinALert();
		GamePlayUIManager.instance.restartFromCheckPoint();
		GoogleMobileAd.ShowInterstitialAd();
		Wait(3);
		Assert.False(Shown("WinMenu"));
	}
}
