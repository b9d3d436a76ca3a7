/*
 * Plays the level scenes to check driving, pausing, restarting, the HUD and loading screen, win
 * and lose panels with star scoring, checkpoint restarts, trick text, trigger-driven props and
 * UseTransform. Tests set game statics such as GamePlayUIManager.score or BikeController.crashed
 * directly. They then advance time with Wait or single frames with Host.Frame and read back shown
 * objects, positions, texts, printed lines and preferences.
 */
using LanlerelAnimations;
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	static BikeController Bike { get { return BikeController.instance; } }
	static ButtonHandler Buttons { get { return Get<ButtonHandler>(); } }
	static GamePlayUIManager Ui { get { return GamePlayUIManager.instance; } }

	/// <summary>
	/// Forces a win by setting WIN_STATUS to 1 with the given score before the alert; callers wait
	/// for the panel and stars themselves.
	/// </summary>
	void Win (int score)
	{
		GamePlayUIManager.score = score;
		GamePlayUIManager.WIN_STATUS = 1;
		Ui.ShowGameWinALert();
	}

	[Fact]
	public void ThrottleAndBrakeDriveTheBike ()
	{
		Start("level2");
		Buttons.rightButtonDown();
		Wait(1);
		float speed = Bike.speed;
		Assert.True(speed > 0 && Find("Bike").transform.position.z > 0);
		Bike.inputXValue = 1;
		// Releasing the throttle keeps the speed reached and zeroes the inputXValue set by hand;
		// one second of brake then brings the speed to 0.
		Buttons.rightButtonUp();
		Wait(0.5f);
		Assert.Equal((speed, 0f), (Bike.speed, Bike.inputXValue));
		Buttons.leftButtonDown();
		Wait(1);
		Assert.Equal(0f, Bike.speed);
		Buttons.leftButtonUp();
	}

	[Fact]
	public void ACrashedBikeDoesNotMoveAndCannotPause ()
	{
		Start("level2");
		// With crashed set before any input, neither throttle nor pause has an effect: the bike
		// stays at the origin and timeScale stays 1.
		BikeController.crashed = true;
		Buttons.rightButtonDown();
		Buttons.PauseTheGame();
		Wait(1);
		Assert.Equal(Vector3.zero, Find("Bike").transform.position);
		Assert.False(Shown("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseResumeRestartAndAlertCancel ()
	{
		Start("level2");
		Wait(1);
		// Pausing nearly stops time and pauses the engine sound; resuming restores 1 and plays the
		// engine again, the second play after the scene's first.
		Buttons.PauseTheGame();
		Assert.True(Shown("PauseMenu") && !Shown("HUD"));
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("pauses engine", Printed);
		Buttons.ResumeTheGame();
		Assert.True(Shown("HUD") && !Shown("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, Count("plays engine"));

		// A restart reloads level2 at the end of the frame and brings a new GamePlayUIManager
		// instance.
		GamePlayUIManager before = Ui;
		Buttons.RestartGameNormal();
		Host.Frame();
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.NotSame(before, Ui);

		Ui.ShowGameLost();
		Buttons.AlertCancel();
		Assert.False(Shown("BlackBg") || Shown("LoadingBg"));
	}

	[Fact]
	public void HudShowsTheLevelHelpAndLabelsAndTheDoorsMove ()
	{
		Start("level1");
		Assert.True(Shown("HelpScreen") && !Shown("HUD"));
		Ui.setDeactiveHelpScreen();
		Assert.True(Shown("HUD") && !Shown("HelpScreen"));
		// level1 expects a coin total of 10.
		Assert.Equal(("Level 1", "0/10"), (TextOf("Level"), TextOf("Coins")));
		GamePlayUIManager.score = 700;
		GamePlayUIManager.coinsCollected = 3;
		// Labels pick up the new score and coin count after one frame.
		Host.Frame();
		Assert.Equal(("Score :700", "3/10"), (TextOf("Score"), TextOf("Coins")));
		Wait(0.6f);
		// After 0.6 seconds the doors are open at minus and plus 1280, the screen width; closeDoor
		// brings both back to zero.
		Assert.Equal((-1280f, 1280f), (Pos("LeftDoor").x, Pos("RightDoor").x));
		Ui.closeDoor();
		Wait(0.6f);
		Assert.Equal((Vector3.zero, Vector3.zero), (Pos("LeftDoor"), Pos("RightDoor")));

		// A restart after a crash keeps the help screen away.
		BikeController.crashed = true;
		Buttons.RestartGameNormal();
		Host.Frame();
		Assert.True(Shown("HUD") && !Shown("HelpScreen"));
	}

	[Fact]
	public void MovementInputDismissesTheHelpScreen ()
	{
		Start("level1");
		// Any movement input, here Vertical at -1, dismisses the help screen within a frame.
		Input.SetAxis("Vertical", -1);
		Host.Frame();
		Assert.True(Shown("HUD") && !Shown("HelpScreen"));
	}

	[Fact]
	public void TheLevelNumberIsTheSceneNamesDigits ()
	{
		// The name level12 gives Level 12 from its digits and a coin total of 21, with no help
		// screen.
		Start("level12");
		Assert.Equal(("Level 12", "0/21"), (TextOf("Level"), TextOf("Coins")));
		Assert.False(Shown("HelpScreen"));
	}

	[Fact]
	public void LoadingScreenFillsCountsAndStartsTheGame ()
	{
		// Timeline expected: at 0.3 seconds the text reads Loading. and the bike ignores throttle;
		// at 2.3 the bar is full at 600 and reads 100% but stays up; at 3.3 it is gone, the game
		// has started and the flag is cleared; then the bike moves.
		ScrollLevel.isComingFromAreaScene = true;
		Start("level3");
		Assert.True(Shown("LoadingScreen") && !Shown("HUD"));
		Assert.False(GamePlayUIManager.isGameStart);
		Buttons.rightButtonDown();
		Wait(0.3f);
		Assert.Equal("Loading.", TextOf("LoadingText"));
		Assert.Equal(Vector3.zero, Find("Bike").transform.position);
		Wait(2);
		Assert.Equal("100%", TextOf("Percent"));
		Assert.True(Shown("LoadingScreen"));
		Assert.Equal(600f, ((RectTransform)Find("Bar").transform).sizeDelta.x);
		Wait(1);
		Assert.True(!Shown("LoadingScreen") && Shown("HUD"));
		Assert.True(GamePlayUIManager.isGameStart);
		Assert.False(ScrollLevel.isComingFromAreaScene);
		Wait(0.5f);
		Assert.True(Find("Bike").transform.position.z > 0);
	}

	[Fact]
	public void WithoutTheFlagTheLoadingScreenHidesAtOnce ()
	{
		Start("level3");
		Assert.False(Shown("LoadingScreen"));
		Assert.True(Shown("HUD") && GamePlayUIManager.isGameStart);
	}

	[Fact]
	public void WinAddsCoinsOnceThenTypesCountsAndPopsStars ()
	{
		Start("level2");
		GamePlayUIManager.coinsCollected = 7;
		// The second win alert must not add the 7 coins again. 2650 beats 2100 + 500 but not 2100
		// + 1000, so two stars, saved as LevelStats2 = 2; the panel is hidden at 1.4 seconds and
		// shown by 4.
		Win(2650);
		Ui.ShowGameWinALert();
		Assert.Equal(7, Pref("TotalCoins"));
		Wait(1.4f);
		Assert.False(Shown("WinMenu"));
		Wait(2.6f);
		Assert.Equal(("You Win !", "2650"), (TextOf("Heading"), TextOf("LevelScore")));
		Assert.True(Shown("Star1") && Shown("Star2") && !Shown("Star3"));
		Assert.Equal(2, Count("plays star once"));
		Assert.Equal(2, Pref("LevelStats2"));
	}

	/// <summary>
	/// level2's minimum is 2100; each star needs strictly more than 2100, 2600 and 3100 in turn, so
	/// 2600 earns 1 and 3101 earns 3.
	/// </summary>
	[Theory]
	[InlineData(2100, 0)]
	[InlineData(2101, 1)]
	[InlineData(2600, 1)]
	[InlineData(3100, 2)]
	[InlineData(3101, 3)]
	public void StarsNeedMoreThanTheMinimumAnd500And1000More (int score, int stars)
	{
		Start("level2");
		Win(score);
		Wait(4);
		Assert.Equal(stars, Count("plays star once"));
		Assert.Equal(stars, Pref("LevelStats2"));
	}

	[Fact]
	public void ALowerStarCountNeverOverwritesTheBest ()
	{
		PlayerPrefs.SetInt("LevelStats2", 3);
		Start("level2");
		// 2200 earns one star, which must not replace the saved best of 3.
		Win(2200);
		Wait(2);
		Assert.Equal(3, Pref("LevelStats2"));
	}

	/// <summary>
	/// Given 5 shows three stars, given -2 shows none.
	/// </summary>
	[Theory]
	[InlineData(5, 3)]
	[InlineData(-2, 0)]
	public void WinWithStarShowsTheGivenStarsClampedTo0To3 (int given, int shown)
	{
		Start("level2");
		Ui.ShowGameWinALertWithStar(given);
		Wait(2);
		Assert.True(Shown("WinMenu"));
		Assert.Equal(shown, Count("plays star once"));
		Assert.Equal(shown == 3, Shown("Star3"));
	}

	[Fact]
	public void LoseShowsThePanelAndPausesTheEngine ()
	{
		Start("level2");
		// Losing shows LoseMenu over the dark background, pauses the engine and stops the game; a
		// restart keeps the score of 300 and leaves the bike drivable and the game pausable.
		BikeController.crashed = true;
		GamePlayUIManager.score = 300;
		Ui.ShowGameLost();
		Assert.True(Shown("LoseMenu") && Shown("BlackBg") && !Shown("HUD"));
		Assert.Contains("pauses engine", Printed);
		Assert.False(GamePlayUIManager.isGameStart);

		Buttons.RestartGameNormal();
		Host.Frame();
		Assert.Equal("Score :300", TextOf("Score"));
		Buttons.rightButtonDown();
		Wait(0.5f);
		Assert.True(Find("Bike").transform.position.z > 0);
		Buttons.PauseTheGame();
		Assert.True(Shown("PauseMenu"));
	}

	[Fact]
	public void RestartFromCheckpointBringsANewBikeAndResetsTheLevel ()
	{
		Start("level2");
		// The tower is triggered and its trigger moved away before a crash. The checkpoint restart
		// must clear the crash and ragdoll and move the bike to newBikePos. It must also reset the
		// level: spawn flags set, tower animation speed -1, dust hidden, and the trigger back at
		// the origin so it plays again. The bike holds there for 0.6 seconds despite throttle and
		// passes z 50 by 0.9.
		Trigger("TowerTrigger", "Bike");
		Wait(1);
		Find("TowerTrigger").transform.position = new Vector3(4, 0, 0);
		BikeController.crashed = true;
		Bike.characterRagdoll.SetActive(true);
		Ui.newBikePos = new Vector3(0, 1, 50);
		Ui.restartFromCheckPoint();
		Assert.False(BikeController.crashed || Bike.characterRagdoll.activeSelf);
		Assert.Equal(new Vector3(0, 1, 50), Find("Bike").transform.position);
		Buttons.rightButtonDown();
		Wait(0.6f);
		Assert.Equal(new Vector3(0, 1, 50), Find("Bike").transform.position);
		Wait(0.3f);
		Assert.True(Find("Bike").transform.position.z > 50);
		Assert.True(BallFallingRolling.noseSpawnPoint && BoxSpawnPoint.boxSpawn);
		Assert.Equal(-1f, Find("Tower").GetComponent<Animation>()["Take 001"].speed);
		Assert.False(Shown("Dust"));
		Assert.Equal(Vector3.zero, Pos("TowerTrigger"));
		Trigger("TowerTrigger", "Bike");
		Assert.Equal(2, Count("PLAY"));
	}

	[Fact]
	public void TrickTextGrowsShrinksAndHides ()
	{
		Start("level2");
		// Over 70 frames the text scale peaks at 1.5, checked to 3 decimals, and ends hidden at
		// zero scale.
		FlipText.instance.instantiateFlipText("Wheelie");
		Transform text = Find("FlipTextPrefab(Clone)").transform.GetChild(0);
		Assert.Equal("Wheelie", text.GetComponent<UnityEngine.UI.Text>().text);
		float peak = 0;
		for (int frame = 0; frame < 70; frame++)
		{
			Host.Frame();
			peak = System.Math.Max(peak, text.localScale.x);
		}
		Assert.Equal(1.5f, peak, 3);
		Assert.False(text.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, text.localScale);
	}

	[Fact]
	public void TriggersAnimateHideAndDropOnceForThePlayer ()
	{
		Start("level2");
		// Hitting the tower trigger twice plays it once. At 0.3 seconds the camera is shaken off
		// the origin and the dust is not yet shown. By 1.1 seconds the dust shows, the bridge is
		// gone and the camera is back; Log2 gains a Rigidbody.
		Trigger("TowerTrigger", "Bike");
		Trigger("BridgeTrigger", "Bike");
		Trigger("LogsTrigger", "Bike");
		Trigger("TowerTrigger", "Bike");
		Assert.Equal("Take 001", Find("Tower").GetComponent<Animation>().playing);
		Assert.Equal(1, Count("PLAY"));
		Assert.Contains("plays towerFallDown once", Printed);
		Assert.Contains("plays woodlog once", Printed);
		Wait(0.3f);
		Assert.NotEqual(Vector3.zero, Pos("Main Camera"));
		Assert.False(Shown("Dust"));
		Assert.NotNull(Find("Log2").GetComponent<Rigidbody>());
		Wait(0.8f);
		Assert.True(Shown("Dust") && !Shown("Bridge"));
		Assert.Equal(Vector3.zero, Pos("Main Camera"));
	}

	[Fact]
	public void TriggersIgnoreOtherColliders ()
	{
		Start("level2");
		// Colliders other than the bike's, here LogsTrigger, must leave the bridge and platform
		// untouched.
		Trigger("BridgeTrigger", "LogsTrigger");
		Trigger("PlatformTrigger", "LogsTrigger");
		Wait(1.5f);
		Assert.True(Shown("Bridge"));
		Assert.Equal(Vector3.zero, Pos("Platform"));
	}

	[Fact]
	public void PlatformMovesFromThePlayersEntryToItsStop ()
	{
		Start("level2");
		// The platform stays put until the bike enters its trigger, then reaches about x 10 within
		// a second; LogsTrigger touching it is ignored, and PlatformStop holds it at x 10.
		Wait(0.5f);
		Assert.Equal(Vector3.zero, Pos("Platform"));
		Trigger("PlatformTrigger", "Bike");
		Wait(1);
		Assert.Equal(10f, Pos("Platform").x, 1);
		Trigger("Platform", "LogsTrigger");
		Trigger("Platform", "PlatformStop");
		Wait(1);
		Assert.Equal(10f, Pos("Platform").x, 1);
	}

	[Fact]
	public void RiderFollowsTheBike ()
	{
		Start("level2");
		// (0, 0.6, 0, 0.8) is a unit quaternion, 0.36 + 0.64 = 1, turning about y; after a second
		// of driving, the rider must match the bike's position and rotation.
		Find("Bike").transform.rotation = new Quaternion(0, 0.6f, 0, 0.8f);
		Buttons.rightButtonDown();
		Wait(1);
		Assert.Equal(Find("Bike").transform.position, Find("Rider").transform.position);
		Assert.Equal(Find("Bike").transform.rotation, Find("Rider").transform.rotation);
	}

	[Theory]
	[InlineData(UseTransform.UpdateMode.Update)]
	[InlineData(UseTransform.UpdateMode.FixedUpdate)]
	[InlineData(UseTransform.UpdateMode.LateUpdate)]
	public void UseTransformCopiesInItsModeAndKeepsThePoseWithoutAReference (UseTransform.UpdateMode mode)
	{
		// Whatever the mode, a single Host.Frame is expected to copy the reference's position;
		// once Reference is null, the follower keeps (1, 2, 3).
		var reference = new GameObject("Reference");
		var follower = new GameObject("Follower", typeof(UseTransform)).GetComponent<UseTransform>();
		follower.updateMode = mode;
		follower.Reference = reference.transform;
		reference.transform.position = new Vector3(1, 2, 3);
		Host.Frame();
		Assert.Equal(new Vector3(1, 2, 3), follower.transform.position);
		follower.Reference = null;
		reference.transform.position = Vector3.one;
		Host.Frame();
		Assert.Equal(new Vector3(1, 2, 3), follower.transform.position);
	}
}
