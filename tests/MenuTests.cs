/*
 * Tests the menu scenes and their buttons through the World base, which resets the game's statics
 * before each test and collects console output in Printed. Most tests open a scene with Start,
 * move time on with Wait or Host.Frame, then check positions, the loaded scene, statics or printed
 * lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void IntroSlidesTheCharactersInThenUnlocksHelp ()
	{
		Start("FirstScene");
		Assert.True(Shown("GameEssential"));
		Assert.Equal(-2760f, Pos("Cha1").x);
		Assert.True(Shown("LoadingImage") == false);
		// After 0.35 seconds the first character has left its start while the second still waits
		// there, so the characters slide in one after another and help stays locked.
		Wait(0.35f);
		Assert.True(Pos("Cha1").x > -2760f);
		Assert.Equal(-2760f, Pos("Cha2").x);
		Assert.False(ButtonHandler.isPressedable);
		Wait(2);
		Assert.Equal(new Vector3(-300, -100, 0), Pos("Cha1"));
		Assert.Equal(new Vector3(300, -100, 0), Pos("Cha3"));
		Assert.Equal(Vector3.one, Find("playButton").transform.localScale);
		Assert.True(ButtonHandler.isPressedable);

		Get<ButtonHandler>().LoadFirstScene();
		Wait(0.1f);
		// Going back to the first scene must leave exactly one GameEssential root.
		Assert.Single(Host.Roots.FindAll(g => g.name == "GameEssential"));
	}

	[Fact]
	public void HelpLoadsOneFrameLaterOnlyOnceTheIntroHasEnded ()
	{
		Start("FirstScene");
		Get<ButtonHandler>().LoadHelpScene();
		Wait(0.1f);
		// Before the intro has ended the request is ignored and the scene stays the same.
		Assert.Equal("FirstScene", Application.loadedLevelName);

		Wait(2);
		Get<ButtonHandler>().LoadHelpScene();
		Assert.Equal("FirstScene", Application.loadedLevelName);
		// The load takes effect on the next frame, not inside the call.
		Host.Frame();
		Assert.Equal("HelpScene", Application.loadedLevelName);
		// Both presses play the button sound, including the ignored first one.
		Assert.Equal(2, Count("plays button once"));
	}

	[Theory]
	[InlineData("LoadAreaScene", "AreaScene")]
	[InlineData("LoadBikeSelectionScene", "BikeSelection")]
	[InlineData("loadUpgradeScene", "BikeSelection")]
	[InlineData("unlockNextLevel", "AreaScene")]
	[InlineData("LoadFirstScene", "FirstScene")]
	public void MenuHandlersLoadTheirScene (string handler, string scene)
	{
		Start("HelpScene");
		// SendMessage finds the handler by name, so each row names a ButtonHandler method.
		Get<ButtonHandler>().gameObject.SendMessage(handler);
		Host.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Theory]
	[InlineData(4, 5)]
	[InlineData(30, 30)]
	public void NextLevelGoesToBikeSelectionAndStopsAt30 (int level, int next)
	{
		Start("level" + level);
		ScrollLevel.selectedLevel = level;
		Get<ButtonHandler>().loadNextLevel();
		Host.Frame();
		Assert.Equal("BikeSelection", Application.loadedLevelName);
		// Level 4 moves on to 5, while 30 stays at 30.
		Assert.Equal(next, ScrollLevel.selectedLevel);
		Assert.True(ScrollLevel.isComingFromAreaScene);
	}

	[Fact]
	public void CursorFollowsTheMouse ()
	{
		Start("FirstScene");
		Input.SetMousePosition(100, 200);
		Host.Frame();
		Assert.Equal(new Vector3(100, 200, 0), Find("Cursor").transform.position);
	}

	[Fact]
	public void GradientColoursFromBottomToTopAndAnInactiveOneLeavesThem ()
	{
		Start("FirstScene");
		Gradient gradient = Find("Title").GetComponent<Gradient>();
		var vertices = new List<UIVertex>();
		foreach (float y in new[] { 5f, 0f, 20f })
		{
			vertices.Add(new UIVertex { position = new Vector3(0, y, 0) });
		}
		gradient.ModifyVertices(vertices);
		// Bottom y 0 gets 0 and top y 20 gets 255, so y 5, a quarter of the span, gets 63.
		Assert.Equal(new byte[] { 63, 0, 255 }, vertices.ConvertAll(v => v.color.r).ToArray());

		vertices[0] = new UIVertex { position = new Vector3(0, 5, 0) };
		gradient.enabled = false;
		gradient.ModifyVertices(vertices);
		// A disabled gradient leaves the colours alone, so the reset vertex keeps red 0.
		Assert.Equal(0, vertices[0].color.r);
	}

	[Theory]
	[InlineData("MoreApps", "opens https://itunes.apple.com/us/developer/")]
	[InlineData("RateUs", "opens https://itunes.apple.com/app/")]
	public void StoreButtonsPlayTheSoundAndOpenThePage (string button, string opened)
	{
		Start("FirstScene");
		Find(button).GetComponent<Button>().onClick.Invoke();
		Assert.Contains("plays button once", Printed);
		Assert.Contains(opened, Printed);
	}

	[Fact]
	public void LeaderboardAndAchievementRequestsSetTheNativeFlags ()
	{
		// No scene is opened here because these calls only set static fields on JCBridge.
		JCBridge.SubmitScore(2, 4100);
		JCBridge.LaunchLeaderboards();
		JCBridge.LaunchAchievements();
		Assert.Equal((2, 4100), (JCBridge.lbNumber, JCBridge.lbScore));
		Assert.True(JCBridge.lbLaunch && JCBridge.achLaunch);
	}
}
