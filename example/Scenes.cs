using System;
using UnityEngine;
using UnityEngine.UI;
using LanlerelAnimations;

/// <summary>
/// The game's scenes in build order, laid out as the Unity project's scene files would lay them: the
/// objects and field values the scripts look up. Art is blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names must match the ones the scripts pass to Application.LoadLevel: FirstScene,
	/// GameEssential, BikeSelection and level1 to level30.
	/// </summary>
	public static void Register ()
	{
		Host.AddScene("FirstScene", FirstScene);
		Host.AddScene("GameEssential", GameEssential);
		Host.AddScene("AreaScene", Menu);
		Host.AddScene("HelpScene", Menu);
		Host.AddScene("BikeSelection", BikeSelectionScene);
		// Thirty levels, level1 to level30, matching the 30 entries of the per-level arrays set in
		// Level.
		for (int i = 1; i <= 30; i++)
		{
			Host.AddScene("level" + i, Level);
		}
	}

	/// <summary>
	/// The parent is set after creation; a null parent leaves the object at the root.
	/// </summary>
	static GameObject Make (string name, Transform parent, params Type[] types)
	{
		var g = new GameObject(name, types);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// Each UI element gets a RectTransform, as UI components use. x and y are local to the parent.
	/// </summary>
	static T Ui<T> (string name, Transform parent, float x = 0, float y = 0) where T : Component
	{
		T c = Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
		c.transform.localPosition = new Vector3(x, y, 0);
		return c;
	}

	static Transform Canvas ()
	{
		// The MainCamera tag is what Camera.main looks for.
		Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		// Where Unity puts a screen-space canvas: its centre at the screen's centre.
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		// For example, a 1920 by 1080 screen puts the canvas centre at (960, 540).
		canvas.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		return canvas;
	}

	static void FirstScene ()
	{
		Transform canvas = Canvas();
		GameObject menu = Make("Menu", canvas, typeof(Effects), typeof(ButtonHandler));
		Effects effects = menu.GetComponent<Effects>();
		// The 200 width matters because Effects.Awake starts each character two screen widths plus
		// this width to the left. On a 1920-wide screen that is x = -3840 - 200 = -4040.
		effects.Cha1 = Ui<RawImage>("Cha1", canvas, -300, -100);
		effects.Cha2 = Ui<RawImage>("Cha2", canvas, 0, -100);
		effects.Cha3 = Ui<RawImage>("Cha3", canvas, 300, -100);
		foreach (RawImage cha in new[] { effects.Cha1, effects.Cha2, effects.Cha3 })
		{
			((RectTransform)cha.transform).sizeDelta = new Vector2(200, 300);
		}
		effects.playButton = Ui<Image>("playButton", canvas, 0, 100);
		// The play button starts at scale zero; Effects.moveButtons scales it up to one.
		effects.playButton.transform.localScale = Vector3.zero;
		effects.play = Ui<Image>("play", canvas, -200, 200);
		effects.help = Ui<Image>("help", canvas, 0, 200);
		effects.upgrade = Ui<Image>("upgrade", canvas, 200, 200);
		// The camera was made by Canvas above, so this lookup finds it.
		effects.camera = GameObject.FindObjectOfType<Camera>().gameObject;
		RawImage loading = Ui<RawImage>("LoadingImage", canvas);
		effects.loadingImage = loading.transform;
		ButtonHandler buttons = menu.GetComponent<ButtonHandler>();
		// Effects and ButtonHandler share one loading image.
		buttons.loadingImage = loading;
		buttons.nextLevelLoadingImage = Ui<RawImage>("NextLevelLoadingImage", canvas);
		Make("MoreApps", canvas, typeof(RectTransform), typeof(Image), typeof(Button), typeof(MoreApps_Invoke));
		Make("RateUs", canvas, typeof(RectTransform), typeof(Image), typeof(Button), typeof(RateUs_Invoke));
		Make("Title", canvas, typeof(RectTransform), typeof(Text), typeof(Gradient)).GetComponent<Text>().text = "Bike Race";
		Make("Cursor", canvas, typeof(RectTransform), typeof(CenterOnMouse));
	}

	static void GameEssential ()
	{
		// Program and Effects test LocalAdManager.instance to decide whether this scene has
		// already been loaded.
		GameObject g = Make("GameEssential", null, typeof(LocalAdManager), typeof(JCBridge), typeof(LocalBillingManager), typeof(LocalPaymentManager), typeof(SoundManager));
		LocalAdManager ads = g.GetComponent<LocalAdManager>();
		ads.bannerPos = LocalAdManager.BannerPos.LowerCenter;
		ads.dur_btw_ads = 10;
		SoundManager sound = g.GetComponent<SoundManager>();
		sound.buttonSound = new AudioClip { name = "button" };
		sound.starSound = new AudioClip { name = "star" };
		sound.towerFallDownSound = new AudioClip { name = "towerFallDown" };
		sound.woodlogSound = new AudioClip { name = "woodlog" };
		sound.backgroundSound = new AudioClip { name = "background" };
		sound.engineSound = new AudioClip { name = "engine" };
		// Product 1 removes ads; products 2 to 6 unlock bikes 2 to 6.
		var products = UltimateMobileSettings.Instance.InAppProducts;
		// Clearing first keeps a second load of this scene from adding the products twice.
		products.Clear();
		products.Add(new UM_InAppProduct { id = "remove_ads" });
		for (int i = 2; i <= 6; i++)
		{
			products.Add(new UM_InAppProduct { id = "bike_" + i });
		}
	}

	/// <summary>AreaScene and HelpScene: their own screens' scripts are not part of this code.</summary>
	static void Menu ()
	{
		Make("Menu", Canvas(), typeof(ButtonHandler));
	}

	static void BikeSelectionScene ()
	{
		Transform canvas = Canvas();
		BikeSelection bikes = Make("BikeSelection", canvas, typeof(RectTransform), typeof(BikeSelection)).GetComponent<BikeSelection>();
		// Six models give bike numbers 1 to 6, the keys BikeStatus_1 to BikeStatus_6, and one
		// reward counter each.
		bikes.bikeModels = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			// All bikes share the position (0, 50); BikeSelection.Start takes bike 1's position as
			// the rest spot every slide returns to.
			bikes.bikeModels[i] = Ui<RawImage>("Bike" + (i + 1), canvas, 0, 50).transform;
		}
		bikes.selectBike = Ui<Image>("Select", canvas, 0, -200).transform;
		bikes.buyBike = Ui<Image>("Buy", canvas, -150, -200).transform;
		bikes.watchAdButton = Ui<Image>("Watch", canvas, 150, -200).transform;
		bikes.loading = Ui<RawImage>("Loading", canvas);
		bikes.nextLevelLoading = Ui<RawImage>("NextLevelLoading", canvas).transform;
		bikes.rightButton = Ui<RawImage>("RightArrow", canvas, 500, 50);
		bikes.leftButton = Ui<RawImage>("LeftArrow", canvas, -500, 50);
		bikes.remainingRewardsText = Ui<Text>("RemainingRewards", canvas, 150, -250);
		bikes.videoText = Ui<Text>("VideoText", canvas, 150, -280);
		RawImage alertBackground = Ui<RawImage>("RewardAlertBackground", canvas);
		// The alert is a child of its background because DisableUnlockAlert hides the RawImage on
		// rewardAlert.parent.
		Text alert = Ui<Text>("RewardAlert", alertBackground.transform);
		alert.text = "No video available now";
		bikes.rewardAlert = (RectTransform)alert.transform;
		// This handler shares the selection screen's loading image.
		Make("Buttons", canvas, typeof(ButtonHandler)).GetComponent<ButtonHandler>().loadingImage = bikes.loading;
	}

	static void Level ()
	{
		Transform canvas = Canvas();
		GamePlayUIManager ui = Make("GamePlayUI", canvas, typeof(RectTransform), typeof(GamePlayUIManager)).GetComponent<GamePlayUIManager>();
		ui.helpScreen = Ui<Image>("HelpScreen", canvas);
		ui.loadingBg = Ui<Image>("LoadingBg", canvas).transform;
		// The loading background starts hidden.
		ui.loadingBg.gameObject.SetActive(false);
		ui.blackBg = Ui<Image>("BlackBg", canvas).transform;
		Transform hud = Ui<Image>("HUD", canvas).transform;
		ui.gameplayInterface = hud;
		ui.rightButton = Ui<Image>("Throttle", hud, 500, -300);
		ui.leftButton = Ui<Image>("Brake", hud, -500, -300);
		ui.scoreText = Ui<Text>("Score", hud, -500, 300);
		ui.levelText = Ui<Text>("Level", hud, 0, 300);
		ui.coinText = Ui<Text>("Coins", hud, 500, 300);
		ui.pauseMenu = Ui<Image>("PauseMenu", canvas).transform;
		ui.resumeText = Ui<Text>("ResumeText", ui.pauseMenu);
		GameOver win = Ui<GameOver>("WinMenu", canvas);
		win.emptyStarsArray = new RawImage[3];
		win.filledStarsArray = new RawImage[3];
		for (int i = 0; i < 3; i++)
		{
			// x = (i - 1) * 150 gives -150, 0 and 150. Filled stars sit exactly over the empty
			// ones.
			win.emptyStarsArray[i] = Ui<RawImage>("EmptyStar" + (i + 1), win.transform, (i - 1) * 150, 100);
			win.filledStarsArray[i] = Ui<RawImage>("Star" + (i + 1), win.transform, (i - 1) * 150, 100);
		}
		// The array is empty rather than null.
		win.buttonsArray = new Image[0];
		win.headingLabel = Ui<Text>("Heading", win.transform, 0, 250);
		win.levelScore = Ui<Text>("LevelScore", win.transform, 0, 0);
		win.descriptionLabel = Ui<Text>("Description", win.transform, 0, -100);
		ui.gameWinMenu = win.transform;
		ui.gameLooseMenu = Ui<Image>("LoseMenu", canvas).transform;
		ui.leftFrame = Ui<Image>("LeftDoor", canvas, -320, 0).transform;
		ui.rightFrame = Ui<Image>("RightDoor", canvas, 320, 0).transform;
		ui.LevelCompleted = Ui<Text>("LevelCompleted", canvas);
		ui.MIN_SCORE_PER_LEVEL = new int[30];
		ui.COINS_PER_LEVEL = new int[30];
		for (int i = 0; i < 30; i++)
		{
			// Level n needs 2000 + 100 * (n - 1) points and pays 10 + (n - 1) coins. Level 1 needs
			// 2000 and pays 10; level 30 needs 4900 and pays 39.
			ui.MIN_SCORE_PER_LEVEL[i] = 2000 + 100 * i;
			ui.COINS_PER_LEVEL[i] = 10 + i;
		}
		ButtonHandler buttons = Make("Buttons", canvas, typeof(ButtonHandler)).GetComponent<ButtonHandler>();
		buttons.loadingImage = Ui<RawImage>("LoadingImage", canvas);
		buttons.nextLevelLoadingImage = Ui<RawImage>("NextLevelLoadingImage", canvas);

		Transform loadingScreen = Ui<Image>("LoadingScreen", canvas).transform;
		RectTransform track = (RectTransform)Ui<Image>("Track", loadingScreen).transform;
		// The bar starts at zero width inside a 600-wide track.
		track.sizeDelta = new Vector2(600, 20);
		LoadingBar bar = Ui<LoadingBar>("Bar", track);
		((RectTransform)bar.transform).sizeDelta = new Vector2(0, 20);
		bar.loadingText = Ui<Text>("LoadingText", loadingScreen, 0, 50);
		bar.durationText = Ui<Text>("Percent", loadingScreen, 0, -50);

		FlipText flip = Ui<FlipText>("FlipText", canvas);
		Transform prefab = Make("FlipTextPrefab", canvas, typeof(RectTransform)).transform;
		// The prefab's Text child is inactive.
		Ui<Text>("Text", prefab).gameObject.SetActive(false);
		flip.flipTextPrefab = prefab;

		GameObject bike = Make("Bike", null, typeof(Collider), typeof(BikeController));
		bike.tag = "Player";
		GameObject ragdoll = Make("Ragdoll", bike.transform);
		// The ragdoll stays inactive until a crash.
		ragdoll.SetActive(false);
		bike.GetComponent<BikeController>().characterRagdoll = ragdoll;
		Make("GameManager", null, typeof(GameManager));
		Make("Rider", null, typeof(UseTransform)).GetComponent<UseTransform>().Reference = bike.transform;

		TriggerEvent tower = Make("TowerTrigger", null, typeof(Collider), typeof(TriggerEvent)).GetComponent<TriggerEvent>();
		tower.selectFeature = TriggerEvent.SelectFeature.playAnimation;
		tower.target = Make("Tower", null, typeof(Animation)).transform;
		tower.particelEffect = Make("Dust", null);
		tower.particelEffect.SetActive(false);
		tower.particleDelay = 0.5f;
		tower.cameraShake = true;
		tower.shakedelay = 0.2f;
		TriggerEvent bridge = Make("BridgeTrigger", null, typeof(Collider), typeof(TriggerEvent)).GetComponent<TriggerEvent>();
		bridge.selectFeature = TriggerEvent.SelectFeature.HideGameObject;
		bridge.target = Make("Bridge", null).transform;
		bridge.hide_delay = 1;
		TriggerEvent logs = Make("LogsTrigger", null, typeof(Collider), typeof(TriggerEvent)).GetComponent<TriggerEvent>();
		logs.selectFeature = TriggerEvent.SelectFeature.addPhysics;
		logs.physicsObjects = new[] { Make("Log1", null), Make("Log2", null) };
		logs.physicsDelay = 0.3f;

		MoveToDestination platform = Make("Platform", null, typeof(Collider), typeof(MoveToDestination)).GetComponent<MoveToDestination>();
		platform.direction = MoveToDestination.Direction.right;
		platform.speed = 10;
		GameObject stop = Make("PlatformStop", null, typeof(Collider));
		// The stop is tagged "stop" and sits 20 units to the right. It is the platform's
		// destination, reached at speed 10.
		stop.tag = "stop";
		stop.transform.localPosition = new Vector3(20, 0, 0);
		platform.destination = stop.transform;
		MovementHandler mover = Make("PlatformTrigger", null, typeof(Collider), typeof(MovementHandler)).GetComponent<MovementHandler>();
		mover.moveImmediate = new[] { platform };
		// The array is empty rather than null.
		mover.moveAfterDelay = new MoveToDestination[0];
	}
}
