/*
 * Checks the bike selection scene through World's helpers: browsing with the arrows, first-run
 * unlock state, buying bikes, and unlocking a bike with three watched rewarded videos. Each test
 * asserts on shown objects, positions and saved preferences.
 */
using UnityEngine;
using Xunit;

public class BikeSelectionTests : World
{
	static BikeSelection Bikes { get { return Get<BikeSelection>(); } }

	/// <summary>
	/// Clicks right n - 1 times, waiting 0.5 seconds after each for the slide to finish;
	/// ShowBike(3) leaves bike 3 on screen, and n of 1 clicks nothing.
	/// </summary>
	void ShowBike (int n)
	{
		for (int i = 1; i < n; i++)
		{
			Bikes.rightButtonClicked();
			Wait(0.5f);
		}
	}

	[Fact]
	public void FirstRunUnlocksBike1AndTheArrowsBrowse ()
	{
		Start("BikeSelection");
		// On the first run only bike 1 is unlocked: status 1 is unlocked, 0 locked.
		Assert.Equal((1, 0, 0), (Pref("BikeStatus_1"), Pref("BikeStatus_2"), Pref("BikeStatus_6")));
		Assert.True(Shown("Select") && !Shown("Buy") && !Shown("Watch") && !Shown("LeftArrow"));

		Bikes.rightButtonClicked();
		Wait(0.05f);
		// Mid-slide both bikes are shown; once it ends, bike 1 sits at x 15, off to the side, and
		// bike 2 at x 0.
		Assert.True(Shown("Bike1") && Shown("Bike2"));
		Wait(0.5f);
		Assert.Equal((15f, 0f), (Pos("Bike1").x, Pos("Bike2").x));
		Assert.True(!Shown("Select") && Shown("Buy") && Shown("Watch") && Shown("LeftArrow"));

		Bikes.leftButtonClicked();
		Wait(0.5f);
		Assert.True(Shown("Bike1") && Shown("Select"));
		// Selecting an unlocked bike asks for level1, which loads at the end of the frame
		// Host.Frame runs.
		Bikes.onSelectedBike();
		Host.Frame();
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void BackReturnsToTheMenu ()
	{
		Start("BikeSelection");
		Bikes.onBack();
		Host.Frame();
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsHideAtEitherEndAndCountStaysInRange ()
	{
		Start("BikeSelection");
		// At the last bike the right arrow hides; one more click leaves bike 6 shown and
		// selectedItem at 5, its 0-based index.
		ShowBike(6);
		Assert.False(Shown("RightArrow"));
		Bikes.rightButtonClicked();
		Wait(0.5f);
		Assert.True(Shown("Bike6"));
		Assert.Equal(5, BikeSelection.selectedItem);
	}

	[Fact]
	public void ThreeWatchedVideosUnlockTheBike ()
	{
		Start("BikeSelection");
		ShowBike(2);
		// Each round waits 2.1 seconds for a video and watches one. The saved count is expected to
		// go 1, 2, then stay at 2 on the third, which instead sets BikeStatus_2 to 1 and swaps Buy
		// for Select.
		for (int watched = 1; watched <= 3; watched++)
		{
			Wait(2.1f);
			Bikes.OnWatchRewardAd();
			Assert.Equal(watched, Count("rewarded video shown"));
			Host.Frame();
			Assert.Equal(System.Math.Min(watched, 2), Pref("rewarsdOfPlayer_2"));
		}
		Assert.Equal(1, Pref("BikeStatus_2"));
		Assert.True(Shown("Select") && !Shown("Buy"));
	}

	[Fact]
	public void WithNoVideoReadyTheAlertPopsUpAndShrinksAwayOrCloses ()
	{
		Start("BikeSelection");
		// With no video ready the alert pops to full scale within a second and shrinks back to
		// zero by four seconds.
		Bikes.OnWatchRewardAd();
		Wait(1);
		Assert.Equal(Vector3.one, Find("RewardAlert").transform.localScale);
		Wait(3);
		Assert.Equal(Vector3.zero, Find("RewardAlert").transform.localScale);

		Bikes.OnWatchRewardAd();
		Wait(1);
		// Closing it early also shrinks it and disables its background image.
		Bikes.DisableUnlockAlert();
		Wait(1);
		Assert.Equal(Vector3.zero, Find("RewardAlert").transform.localScale);
		Assert.False(Find("RewardAlertBackground").GetComponent<UnityEngine.UI.RawImage>().enabled);
	}

	[Fact]
	public void TheRewardCountsForTheBikeItStartedForAfterBrowsingAway ()
	{
		Start("BikeSelection");
		ShowBike(3);
		Wait(2);
		// The handler browses left the moment the video starts, yet the reward must still go to
		// bike 3, the bike shown when it was asked for.
		GoogleMobileAd.OnRewardedVideoStarted += () => Bikes.leftButtonClicked();
		Bikes.OnWatchRewardAd();
		Assert.Equal((1, 0), (Pref("rewarsdOfPlayer_3"), Pref("rewarsdOfPlayer_2")));
	}

	[Fact]
	public void AVideoNotWatchedToItsEndCountsNothing ()
	{
		Start("BikeSelection");
		ShowBike(2);
		// A video not watched to its end counts nothing, and the status resets to none.
		JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.dontGiveReward;
		Find("BikeSelection").SendMessage("OnAdRewarded");
		Assert.Equal(0, Pref("rewarsdOfPlayer_2"));
		Assert.Equal(JCBridge.RewardVideoStatus.none, JCBridge.rewardVideoStatus);
	}

	[Fact]
	public void ASavedVideoCountAtTheThresholdUnlocksOnStart ()
	{
		PlayerPrefs.SetInt("FistTimeFlagFobBike", 1);
		// A saved count of 3, the threshold, unlocks bike 4 as soon as the scene starts.
		PlayerPrefs.SetInt("rewarsdOfPlayer_4", 3);
		Start("BikeSelection");
		Assert.Equal(1, Pref("BikeStatus_4"));
	}

	[Fact]
	public void SelectOnALockedBikeBuysItsProduct ()
	{
		Start("BikeSelection");
		ShowBike(2);
		// An unpaid purchase leaves the bike locked with response -1; once paid, the bike unlocks,
		// totalBikesUnlocked becomes 1 and the response returns to 0.
		Bikes.onSelectedBike();
		Wait(0.1f);
		Assert.Contains("purchase bike_2 not paid", Printed);
		Assert.Equal((0, -1), (Pref("BikeStatus_2"), JCBridge.inAppResponse));
		Assert.True(Shown("Buy"));

		Paid();
		Bikes.onSelectedBike();
		Wait(0.1f);
		Assert.Equal((1, 1), (Pref("BikeStatus_2"), Pref("totalBikesUnlocked")));
		Assert.True(Shown("Select") && !Shown("Buy") && !Shown("Watch"));
		Assert.Equal(0, JCBridge.inAppResponse);
	}

	[Fact]
	public void APaidBikeNotOnScreenUnlocksWithoutShowingSelect ()
	{
		Start("BikeSelection");
		ShowBike(2);
		Paid();
		// Buying bike 3 while bike 2 is on screen unlocks 3 but keeps bike 2's Buy button shown.
		JCBridge.BuyInAppNumber(3);
		Wait(0.1f);
		Assert.Contains("purchase bike_3 paid", Printed);
		Assert.Equal((1, 0), (Pref("BikeStatus_3"), Pref("BikeStatus_2")));
		Assert.True(Shown("Buy"));
	}
}
