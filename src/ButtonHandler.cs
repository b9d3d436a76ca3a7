/*
 * Handles UI buttons across scenes. Hold buttons forward accelerate and brake to BikeController,
 * and pause and resume change Time.timeScale. Scene buttons start loadTargetScene, which waits a
 * frame, plays the click sound, shows the loading image and loads the scene chosen by the
 * LoadScene value. The static instance lets other screens play the click sound, and isPressedable
 * gates the help scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour
{
	enum LoadScene {
		none = 0,
		helpScene,
		firstScene,
		upgradeScene,
		areaScene,
		nextLevel,
		bikeSelectionScene
	}
	public  RawImage loadingImage;
	public RawImage nextLevelLoadingImage;
	public  AudioClip buttonSound;
	public static ButtonHandler instance;
	/// <summary>
	/// The menu intro animation sets this true when it finishes; until then the help button does
	/// nothing.
	/// </summary>
	public static bool isPressedable = false;
	int xVal;

	LoadScene loadScene;

	/// <summary>
	/// Highest level number; loadNextLevel never goes past it.
	/// </summary>
	int MAX_LEVEL = 30;


	void Awake()
	{
		print ("Already ads Removed");
		instance = this;

		MAX_LEVEL = 30;


		if(loadingImage != null) {
			ActiveLoadingImage(false);
		}
		if(nextLevelLoadingImage != null) {
			nextLevelLoadingImage.gameObject.SetActive(false);
		}

	}

	void Start () {
	}

	public void rightButtonDown() {

		BikeController.instance.setAccelerate(true);

		xVal = 1;

	}

	public void rightButtonUp() {

		// Releasing also clears steering and the x input, not just acceleration.
		BikeController.instance.setAccelerate(false);
		BikeController.instance.setleftORright(false);
		BikeController.instance.inputXValue = 0;
	}

	public void onSelectBikeAfterDeath() {
		
	}

	public void leftButtonDown() {
		BikeController.instance.setBrake(true);
	}

	public void leftButtonUp() {
		BikeController.instance.setBrake(false);
	}

	public void LoadFirstScene() {

		Time.timeScale = 1;
		ActiveLoadingImage (true);
		StartCoroutine (loadTargetScene(LoadScene.firstScene));
	}

	public void loadUpgradeScene() {
		StartCoroutine(loadTargetScene(LoadScene.upgradeScene));
	}

	public void LoadHelpScene ()
	{
		StartCoroutine(loadTargetScene(LoadScene.helpScene));
	}

	public void LoadAreaScene ()
	{
		StartCoroutine(loadTargetScene(LoadScene.areaScene));
	}
	public void LoadBikeSelectionScene ()
	{
		StartCoroutine(loadTargetScene(LoadScene.bikeSelectionScene));
	}


	public void loadNextLevel() {
		ScrollLevel.isComingFromAreaScene = true;
		StartCoroutine(loadTargetScene(LoadScene.nextLevel));

	}

	public void unlockNextLevel() {
		StartCoroutine(loadTargetScene(LoadScene.areaScene));
	}

	public void PauseTheGame() {
		// Ignored after a crash. Time slows to 0.000001 rather than stopping; resume, restart and
		// the first-scene, next-level and upgrade loads set it back to 1.
		if (!BikeController.crashed) {
			playButtonSound();
			GamePlayUIManager.instance.PauseTheGame();
			Time.timeScale = 0.000001f;
		}
	}

	public void LoadFirstSceneWithAlert() {
		playButtonSound();
		ActiveLoadingImage (true);
	}

	public void ResumeTheGame() {
		playButtonSound();
		SoundManager.instance.BackgroundSound();
		SoundManager.instance.EngineSound();
		GamePlayUIManager.instance.SetActiveGamePlayInterface(true);
		Time.timeScale = 1;
	}

	public void RestartGameNormal() {
		playButtonSound();

		Time.timeScale = 1;
		GamePlayUIManager.instance.DisableResponseAlerts();
		ActiveLoadingImage(true);
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
		print("REstart");

	}

	IEnumerator resetTimeScaleAfterDelay(float tm){	

		yield return new WaitForSeconds(tm);

		Time.timeScale = 1;
		print ("resetTimeScaleAfterDelay ");

	}

	public void AlertCancel() {
		playButtonSound();
		GamePlayUIManager.instance.DisableResponseAlerts();
	}

	public void AfterFinishedAlllevelStartNew() {
		playButtonSound();
		GamePlayUIManager.instance.DisableResponseAlerts();
	}

	void ActiveLoadingImage (bool status) {
		if (loadingImage != null) {
			loadingImage.gameObject.SetActive(status);
		}
	}

	public void playButtonSound () {
		SoundManager.instance.playButtonSound ();
	}

	IEnumerator loadTargetScene(LoadScene scn) {
		// Yields one frame, so the sound, loading image and load run on the next frame.
		yield return null;
		playButtonSound();
		ActiveLoadingImage(true);

		switch (scn) {
		case LoadScene.firstScene:
			Time.timeScale = 1;
			Application.LoadLevel("FirstScene");
			break;
		case LoadScene.nextLevel:
			Time.timeScale = 1;
			// E.g. level 30 becomes 31 and is clamped back to 30; the bike selection screen opens
			// before the level.
			ScrollLevel.selectedLevel++;
			if (ScrollLevel.selectedLevel > MAX_LEVEL) {
				ScrollLevel.selectedLevel = MAX_LEVEL;
			}
			Application.LoadLevel("BikeSelection");
			break;
		case LoadScene.areaScene:
			ActiveLoadingImage(true);
			Application.LoadLevel("AreaScene");
			break;
		case LoadScene.bikeSelectionScene:
			ActiveLoadingImage(true);
			Application.LoadLevel("BikeSelection");
			break;
		case LoadScene.helpScene:
			if (isPressedable) {	
				ActiveLoadingImage(true);
				Application.LoadLevel ("HelpScene");
			}
			break;
		// The upgrade button opens the bike selection screen.
		case LoadScene.upgradeScene:
			Time.timeScale = 1;
			Application.LoadLevel("BikeSelection");
			break;
		}
	}

	public void onRemoveAds() {	
		print ("Already ads Removed");

		// Asks for product 1 only when no request is pending and ads are not already removed.
		if (JCBridge.inAppRequest == 0 && JCBridge.isAdsRemovedVal == 0) {	

			JCBridge.BuyInAppNumber(1);
			print("Sending in App Request...1");
		} else
			print ("Already ads Removed");

		playButtonSound();
	}

}
