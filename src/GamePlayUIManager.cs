using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Owns the in-level HUD and the pause, win and lose panels. Score and coin totals are static, so
/// they outlive a scene reload.
/// </summary>
public class GamePlayUIManager : MonoBehaviour {

	public Image helpScreen;					//The image which holds the help screen
	public Image rightButton;					//The image which holds the right navigation arror button
	public Image leftButton;					//The image which holds the left navigation arror button
	public Transform loadingBg;					//The transform in which all the loading animations are shown
	public Transform blackBg;					//The transform which is casting a black bg while perfomring certain actions
	public Transform gameplayInterface;			//The transform which holds the gameplay interface
	public Transform pauseMenu;					//The transform which holds the pause menu
	public Transform gameWinMenu;				//The transform which holds the game win menu. In the script, its used as its used to show reached checkpoint menu as well.
	public Transform gameLooseMenu;				//The transform which holds the game lose menu
	public Transform leftFrame;					//The left frame of the door while exiting and entering from the loading scene
	public Transform rightFrame;				//The right frame of the door while exiting and entering from the loading scene
	public Text resumeText;						//The text which shows while player pauses the game
	public Text scoreText;						//The text which shows whille player plays the game and shows score
	public Text levelText;						//The text which shows the level information
	public Text coinText;						//The text which shows how many coins are collected
	public static GamePlayUIManager instance;	//The static instance of the GamePlayUIManager
	public static int score;					//The current score of the player

	public int[] MIN_SCORE_PER_LEVEL;			//The minimum score to get one star per level
	public int[] COINS_PER_LEVEL;
	private static int bonus;					
	public bool isFrameHorizontal = true;		//The flag which depicts whether left and right frame movement is horizontal or vertical
	private Vector3 alertNewScale;				//Vector3 used in the script to control the animation of the text object
	private int STAR_CONSTANT_VAL;				//The constant val to check for the number of stars

	private Vector3 newTargetPosition;			//Not used
	private Vector3 pauseMenuPosition;			//Not used

	public static int prevScore;				//The variable which stores the previous score
	public static int prevCoins;				//The variable which stores the previous coins collected
	public static int coinsCollected;			

	private int selectedLevel;					

	public static bool isGameStart;				//The flag which depicts whether the game play has started or not
	public static bool barrelSpawn;				//Not used

	public bool isRepositionedBike;
	public Vector3 newBikePos;
	public static int WIN_STATUS;				//The flag which depicts whether the player has won or not
	public static string TOTAL_COINS;			
	public Text LevelCompleted;

	//NOTE
	/*int score = 
	1) When player starts the game and player resume the game = score is set to 0
	2) When player click "CONTINUE" or "PLAY AGAIN" button = score is set to 0
	3) When player click "RESTART" button from the game UI = score is set to 0
	4) When player click "RESTART CHARACTER" or "RESTART RIDER" from the game UI = score is set back to previous checkpoint score
	*/

	/// <summary>
	/// Method called in between actual Start() and Awake()
	/// Used to configure variables like scores , moving to the previous checkpoint etc.
	/// </summary>
	void Awake () {

		// Loads the shared scene additively only when its ad manager is absent, so repeat level
		// loads do not add copies.
		if(LocalAdManager.instance == null)
		{
			Application.LoadLevelAdditive("GameEssential");
		}

		TOTAL_COINS = "totalCoins";
		instance = this;
		STAR_CONSTANT_VAL = 500;
		if(ScrollLevel.isComingFromAreaScene)
		{
			// SetActiveGamePlayInterface always sets isGameStart true. The assignment after it is
			// what keeps the game stopped behind the loading screen.
			SetActiveGamePlayInterface(false);
			isGameStart = false;
			selectedLevel = ScrollLevel.selectedLevel;
		}
		else
		{
			SetActiveGamePlayInterface(true);
			isGameStart = true;
		}
		string sceneName = Application.loadedLevelName;
		string usefulNumber = string.Empty;
		int actualLevelCount = 0;
		// The level number is every digit of the scene name joined, so "Level12" gives 12.
		// MIN_SCORE_PER_LEVEL and COINS_PER_LEVEL are indexed by this number minus one.
		for(int i=0;i<sceneName.Length;i++)
		{
			if(System.Char.IsDigit(sceneName[i]))
			{
				usefulNumber+=sceneName[i];
			}
		}
		if(usefulNumber.Length>0)
		{
			actualLevelCount = int.Parse(usefulNumber);
		}
		selectedLevel = actualLevelCount;

		/*The help screen is only applicable for the Elementary mode as depicted in the 
		following if condition against selectedLevel==1. The rest if condition handles the case that when the game
		is crashed , then the gamplay UI has to be activated as well. */

		if(selectedLevel!=1)
		{
			helpScreen.gameObject.SetActive(false);
		}
		else
		{
			gameplayInterface.gameObject.SetActive(false);
			if(BikeController.crashed)
			{
				gameplayInterface.gameObject.SetActive(true);
				helpScreen.gameObject.SetActive(false);
			}
			else
			{
				helpScreen.gameObject.SetActive(true);
			}
		}
		// After a crash the scene reloads and keeps the static score and coins. They are zeroed
		// only on a fresh start.
		if(!BikeController.crashed)
		{
			print("Zero");
			score = 0;
			coinsCollected = 0;
		}
		// Labels are written here directly because setLabels only writes on change, and prevScore
		// and prevCoins may already match the kept values.
		coinText.text = string.Empty+coinsCollected+"/"+COINS_PER_LEVEL[selectedLevel-1];
		scoreText.text = "Score :"+score;
		WIN_STATUS = 0;
		levelText.text = "Level " + selectedLevel;
	}

	/// <summary>
	/// Method called before update() if the script is activated first time.
	/// If the script is already activated andf any function deactive the object which is containing this script then when script gets activated again this function 
	/// is not called. In that case only Awake() and Start() both is called.
	/// </summary>
	// Use this for initialization
	void Start () {

		int prevStars = PlayerPrefs.GetInt("LevelStats"+selectedLevel);
		print("prevStars " + prevStars);
		LevelCompleted.enabled = false;
		// Time.timeScale carries over between scenes, so a reload from the pause menu would
		// otherwise stay nearly frozen.
		Time.timeScale = 1.0f;
		resumeText.enabled = false;
		openDoor();
		pauseMenuPosition = pauseMenu.position;
		print("selectedLevel " + selectedLevel);

		SoundManager.instance.EngineSound();
		SoundManager.instance.BackgroundSound();
		// The handler sits on a static event, so OnDestroy must remove it, or a closed ad would
		// reach a destroyed manager.
		GoogleMobileAd.OnInterstitialClosed += ShowWinScreen;
	}

	/// <summary>
	/// Method called every frame, if the objct which is containinng this script is activated.
	/// If l or j button is pressed, then update value , else not executed.
	/// </summary>
	// Update is called once per frame
	void Update () {

		setLabels();

		if(helpScreen.gameObject.activeSelf)
		{
			// Any movement input dismisses the help screen, the same as setDeactiveHelpScreen.
			if(Input.GetAxis("Horizontal")!=0.0f||Input.GetAxis("Vertical")!=0.0f)
			{
				helpScreen.gameObject.SetActive(false);
				gameplayInterface.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Method to set the visibility of the black bg and the loading bg
	/// </summary>
	public void DisableResponseAlerts()
	{
		blackBg.gameObject.SetActive(false);
		loadingBg.gameObject.SetActive(false);
	}

	/// <summary>
	/// Method to calll the coroutine
	/// </summary>
	/// <param name="dur">The duration after which the game has to start</param>
	public void startGameAfterDelay(float dur)
	{
		StartCoroutine(delay(dur));
	}

	/// <summary>
	/// Method to set the gameplay UI active after specific duration and also set the isGameStart variable to true
	/// </summary>
	/// <param name="dur">The specific duration</param>
	/// <returns>IEnumerator, used to build the coroutine</returns>
	IEnumerator delay(float dur)
	{
		yield return new WaitForSeconds(dur+0.1f);
		isGameStart = true;
		// Level 1 keeps the interface hidden while its help screen is up. Dismissing the help
		// screen brings the interface back.
		if(selectedLevel!=1)	//Special case
		{
			SetActiveGamePlayInterface(true);
		}
	}

	/// <summary>
	/// Method to Pause the game play
	/// </summary>
	public void PauseTheGame()
	{
		blackBg.gameObject.SetActive(true);
		gameplayInterface.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(true);
		gameWinMenu.gameObject.SetActive(false);
		gameLooseMenu.gameObject.SetActive(false);
		// At this scale, scaled waits and tweens barely move: 0.1 s of game time takes about 10000
		// s. Start resets the scale to 1.
		Time.timeScale = 0.00001f;
		isGameStart = false;
		SoundManager.instance.PauseEngineSound();
		SoundManager.instance.BackgroundSound();
	}

	/// <summary>
	/// Method to show Game Lost Menu
	/// </summary>
	public void ShowGameLost()
	{
		blackBg.gameObject.SetActive(true);
		gameLooseMenu.gameObject.SetActive(true);
		gameplayInterface.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(false);
		gameWinMenu.gameObject.SetActive(false);
		isGameStart = false;
		SoundManager.instance.PauseEngineSound();
		SoundManager.instance.BackgroundSound();
	}

	/// <summary>
	/// Method to show Game Win Menu and set stars after the passed int value when user completes the game.
	/// </summary>
	/// <param name="gotstars">The star obtained in the game</param>
	public void ShowGameWinALertWithStar(int gotstars)
	{
		blackBg.gameObject.SetActive(true);
		gameWinMenu.gameObject.SetActive(true);
		gameWinMenu.GetComponent<GameOver>().setString("You Win !", string.Empty);
		gameWinMenu.GetComponent<GameOver>().setScore();
		gameWinMenu.GetComponent<GameOver>().setStars(gotstars);
		int prevStars = PlayerPrefs.GetInt("LevelStats"+(ScrollLevel.selectedLevel+1));
		if(prevStars<0)
		{
			PlayerPrefs.SetInt("LevelStats"+(ScrollLevel.selectedLevel+1) , 0);
		}
		gameplayInterface.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(false);
		gameLooseMenu.gameObject.SetActive(false);
	}

	/// <summary>
	/// Method called when the user has won the game
	/// </summary>
	public void ShowGameWinALert()
	{
		// Moving WIN_STATUS from 1 to 2 makes the coin award and the win sequence run once, even
		// if this is called again.
		if(WIN_STATUS==1)
		{
			WIN_STATUS = 2;
			PlayerPrefs.SetInt("TotalCoins" , PlayerPrefs.GetInt("TotalCoins")+coinsCollected);
			StartCoroutine(winAfterDelay());
		}
	}

	/// <summary>
	/// Coroutine to Show Win Screen after specific duration
	/// </summary>
	/// <returns>IEnumerator, used to build the coroutine</returns>
	IEnumerator winAfterDelay()
	{
		SoundManager.instance.PauseEngineSound();
		SoundManager.instance.BackgroundSound();
		yield return new WaitForSeconds(1.5f);
		// The win screen follows when the interstitial closes. An interstitial still ready was
		// not shown (the gap between ads has not passed), so the screen shows now.
		if(GoogleMobileAd.IsInterstitialReady && JCBridge.isAdsRemovedVal==0)
		{
			JCBridge.LaunchAdInterstitial();
			if(GoogleMobileAd.IsInterstitialReady)
			{
				ShowWinScreen();
			}
		}
		else
		{
			ShowWinScreen();
		}
	}

	/// <summary>
	/// Method to Show Win Screen
	/// </summary>
	void ShowWinScreen()
	{
		// WIN_STATUS is 0 after a checkpoint restart, so a late ad-closed event shows nothing
		// then.
		if(WIN_STATUS>0)
		{
			// With minimum m and a step of 500: above m gives 1 star, above m+500 gives 2, above
			// m+1000 gives 3. The comparisons are strict, so with m=2000 a score of 2500 gives 1
			// and 2600 gives 2.
			int gotstars = score>MIN_SCORE_PER_LEVEL[selectedLevel-1]?(score> MIN_SCORE_PER_LEVEL[selectedLevel-1] + STAR_CONSTANT_VAL? (score> MIN_SCORE_PER_LEVEL[selectedLevel-1] + STAR_CONSTANT_VAL * 2? 3 : 2) : 1) : 0;
			blackBg.gameObject.SetActive(true);
			gameWinMenu.gameObject.SetActive(true);
			gameWinMenu.GetComponent<GameOver>().setString("You Win !", string.Empty);
			gameWinMenu.GetComponent<GameOver>().setScore();
			gameWinMenu.GetComponent<GameOver>().setStars(gotstars);
			// A missing key reads as 0. Only a stored negative value for the next level is raised
			// to 0.
			int prevStars = PlayerPrefs.GetInt("LevelStats"+(selectedLevel+1));
			if(prevStars<0)
			{
				PlayerPrefs.SetInt("LevelStats"+(selectedLevel+1) , 0);
			}
			int currStars = PlayerPrefs.GetInt("LevelStats"+selectedLevel);
			// Keeps the best result. A lower star count never overwrites the saved one.
			if(gotstars>=currStars)
			{
				PlayerPrefs.SetInt("LevelStats"+selectedLevel , gotstars);
			}

			gameplayInterface.gameObject.SetActive(false);
			pauseMenu.gameObject.SetActive(false);
			gameLooseMenu.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Method to control the visibility of the gameplay, pause menu , game over menu , game win menu and the black background
	/// </summary>
	/// <param name="status">The status according whcih the control is done</param>
	public void SetActiveGamePlayInterface(bool status)
	{
		blackBg.gameObject.SetActive(false);
		gameplayInterface.gameObject.SetActive(status);
		pauseMenu.gameObject.SetActive(false);
		gameWinMenu.gameObject.SetActive(false);
		gameLooseMenu.gameObject.SetActive(false);
		isGameStart = true;
	}

	/// <summary>
	/// Method when to move to checkpoint
	/// </summary>
	public void restartFromCheckPoint()
	{
		print("CheckPoint");
		// The ragdoll is hidden before a new bike is generated in its place.
		BikeController.instance.characterRagdoll.SetActive(false);
		SetActiveGamePlayInterface(true);
		// After SetActiveGamePlayInterface, which sets it true: WaitToRegenerateBike starts play.
		isGameStart = false;
		GameManager.instance.GenrateNewBike();
		SoundManager.instance.EngineSound();
		SoundManager.instance.BackgroundSound();
		WIN_STATUS = 0;
		StartCoroutine(WaitToRegenerateBike());
		BallFallingRolling.noseSpawnPoint = true;
		BoxSpawnPoint.boxSpawn = true;
		barrelSpawn = true;
		OnRespawnFromCp();
	}

	/// <summary>
	/// Coroutine to wait for a specific duration for the bike to be regenerated
	/// </summary>
	/// <returns>IEnumerator, used to build the coroutine</returns>
	IEnumerator WaitToRegenerateBike()
	{
		float t = 0.0f;
		while(t<0.7f)
		{
			// Counts scaled time, so the 0.7 s wait stretches while the game is paused.
			t+=Time.deltaTime;
			yield return 0;
		}
		isGameStart = true;
	}

	/// <summary>
	/// Method to close the doors. I.e. the left and right frame which is used to exit from the scene
	/// </summary>
	public void closeDoor()
	{
		// Stopping first keeps an unfinished open tween from fighting the close tween.
		iTween.Stop(leftFrame.gameObject);
		// Both frames meet at half the screen width and half the screen height.
		iTween.MoveTo(leftFrame.gameObject , iTween.Hash("position" , new Vector3(Screen.width/2.0f , Screen.height/2.0f , 0.0f) , "time" , 0.5f , "easetype",iTween.EaseType.easeInSine));
		iTween.Stop(rightFrame.gameObject);
		iTween.MoveTo(rightFrame.gameObject , iTween.Hash("position" , new Vector3(Screen.width/2.0f , Screen.height/2.0f , 0.0f) , "time" , 0.5f , "easetype",iTween.EaseType.easeInSine));
	}

	/// <summary>
	/// Method to open the doors. I.e. the left and right frame which is used to enter into the scene. horizontal movement is handles as of now.
	/// </summary>
	public void openDoor()
	{
		// Frames slide one screen width left and right, or one screen height up and down, from
		// this object's position.
		if(isFrameHorizontal)
		{
			iTween.Stop(leftFrame.gameObject);
			iTween.MoveTo(leftFrame.gameObject , iTween.Hash("position" , new Vector3(transform.position.x-Screen.width , transform.position.y , transform.position.z) , "time" , 0.5f , "easetype",iTween.EaseType.easeInSine));
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject , iTween.Hash("position" , new Vector3(transform.position.x+Screen.width , transform.position.y , transform.position.z) , "time" , 0.5f , "easetype",iTween.EaseType.easeInSine));
		}
		else
		{
			iTween.Stop(leftFrame.gameObject);
			iTween.MoveTo(leftFrame.gameObject , iTween.Hash("position" , new Vector3(transform.position.x, transform.position.y+Screen.height , transform.position.z) , "time" , 0.5f , "easetype",iTween.EaseType.easeInSine));
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject , iTween.Hash("position" , new Vector3(transform.position.x, transform.position.y-Screen.height, transform.position.z) , "time" , 0.5f , "easetype",iTween.EaseType.easeInSine));
		}
	}

	/// <summary>
	/// Method to set the score
	/// </summary>
	void setLabels()
	{
		// Text is rebuilt only when a value changes, not every frame.
		if(score!=prevScore)
		{
			scoreText.text = "Score :"+score;
			prevScore = score;
		}
		if(coinsCollected!=prevCoins)
		{
			coinText.text = string.Empty+coinsCollected+"/"+COINS_PER_LEVEL[selectedLevel-1];
			prevCoins = coinsCollected;
		}
	}

	/// <summary>
	/// Method called from the help screen panel to deativate it and activate the gameplay UI
	/// </summary>
	public void setDeactiveHelpScreen()
	{
		helpScreen.gameObject.SetActive(false);
		gameplayInterface.gameObject.SetActive(true);
	}

	void OnDestroy()
	{
		GoogleMobileAd.OnInterstitialClosed -= ShowWinScreen;
	}


	/// <summary>
	/// Starts as an empty delegate so restartFromCheckPoint can invoke it when nothing else is
	/// attached.
	/// </summary>
	public static System.Action OnRespawnFromCp = () => {
	};
}
