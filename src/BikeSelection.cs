/*
 * Drives the bike selection screen. It shows one bike model at a time, and the arrow buttons slide
 * between neighbouring bikes. Each bike's lock state lives in PlayerPrefs keys numbered from 1,
 * while the arrays here are indexed from 0. A locked bike is either bought through JCBridge, whose
 * response Update polls each frame, or earned by watching rewarded videos, which are counted per
 * bike and credited when the ad-closed event fires. The static selectedItem survives scene loads,
 * so Start reopens the screen on the last bike shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BikeSelection : MonoBehaviour
{

	public  Transform selectBike;
	public  Transform watchAdButton;
	public  Transform buyBike;
	public  RawImage loading;

	/// <summary>
	/// Index of the bike on screen, counted from 0; the matching PlayerPrefs bike number is count +
	/// 1.
	/// </summary>
	int count;
	/// <summary>
	/// Set while a slide coroutine runs; the arrow handlers ignore clicks until it clears, about
	/// 0.45 seconds later.
	/// </summary>
	bool isButtonPressed;
	public  Transform[] bikeModels;

	public  RawImage rightButton;
	public  RawImage leftButton;
	Transform currentImgRT;
	Transform targetImgRT;

	/// <summary>
	/// Local x where the incoming bike starts and the outgoing bike ends; Start sets them to -15
	/// and 15.
	/// </summary>
	float leftXPos;
	float rightXPos;
	/// <summary>
	/// Resting position of the first model; every slide ends at its x.
	/// </summary>
	Vector3 actualPosition;

	public static int selectedItem = 0;
	public static BikeSelection instance;
	public Transform nextLevelLoading;
	public static string TOTAL_BIKES_UNLCOKED;
	public static 	int MAX_BIKES_TO_UNLOCK;
	public int numberOfRewardsToUnlock= 3;
	/// <summary>
	/// Bike number, counted from 1, that the last rewarded video was started for; OnAdRewarded
	/// credits that bike even if the arrows moved meanwhile.
	/// </summary>
	static int bikeToUnlock;
	/// <summary>
	/// Videos watched per bike at index bike number - 1, loaded from PlayerPrefs in Start.
	/// </summary>
	int[] remainingNumOfRewards;
	public Text remainingRewardsText;
	public RectTransform rewardAlert;
	/// <summary>
	/// 1 while the no-video alert is showing, so OnWatchRewardAd does not pop it again;
	/// DisableAlert1 and DisableUnlockAlert clear it.
	/// </summary>
	int inProgress;
	public static int isAlertActived;
	public Text videoText;
	string videoString;

	string rewardsOfPlayer = "rewarsdOfPlayer_";

	void Awake(){
		instance = this;

		MAX_BIKES_TO_UNLOCK = 6;
		TOTAL_BIKES_UNLCOKED = "totalBikesUnlocked";

		rewardsOfPlayer = "rewarsdOfPlayer_";

		// Sized here in Awake, before Start reads it, so each model has a counter slot.
		remainingNumOfRewards = new int[bikeModels.Length];

		rewardAlert.gameObject.SetActive(false);

		isAlertActived = 0;
	}
	// Use this for initialization
	void Start ()
	{

		// Starts at index 1, so bike 1 never reads a reward count. With 3 needed, bike 4 (index 3)
		// with 3 stored is marked unlocked here.
		for(int i = 1; i < remainingNumOfRewards.Length; i++) {	
			remainingNumOfRewards[i] = PlayerPrefs.GetInt(rewardsOfPlayer +(i+1));

			if(remainingNumOfRewards[i] >= numberOfRewardsToUnlock && PlayerPrefs.GetInt("BikeStatus_"+(i+1)) != 1) {

				PlayerPrefs.SetInt("BikeStatus_"+(i+1),1);
			}

		}

		// Removed again in OnDestroy; each closed rewarded video calls OnAdRewarded.
		GoogleMobileAd.OnRewardedVideoAdClosed += OnAdRewarded;

		leftXPos = -15;
		rightXPos = 15;

		actualPosition = bikeModels [0].localPosition;

		// GetInt returns 0 for a missing key, so this runs on the first visit only: every bike is
		// locked, then bike 1 is unlocked and the flag is set.
		if (PlayerPrefs.GetInt ("FistTimeFlagFobBike") == 0) {			
			for(int i = 1; i <= bikeModels.Length;i++) {		

				PlayerPrefs.SetInt ("BikeStatus_"+i, 0);
			}
			PlayerPrefs.SetInt ("BikeStatus_1", 1);
			PlayerPrefs.SetInt ("FistTimeFlagFobBike", 1);
		} 

		// Only the remembered bike's model stays active, and its lock state picks select or buy
		// and watch-ad.
		count = selectedItem;
		for(int i = 0; i < bikeModels.Length;i++) {
			if(i==selectedItem) {
				bikeModels[i].gameObject.SetActive(true);

				if(PlayerPrefs.GetInt("BikeStatus_"+(selectedItem+1))!= 0) { 
					showSelectButton(true);
				} else
					showSelectButton(false);

			} else {
				bikeModels[i].gameObject.SetActive(false);
			}
		}

		loading.gameObject.SetActive(false);
		nextLevelLoading.gameObject.SetActive(false);

	}

	void Update() {
		// Videos still needed for the bike on screen, e.g. 3 needed and 1 watched shows 2.
		remainingRewardsText.text = ""+(numberOfRewardsToUnlock - remainingNumOfRewards[count]);

		if (videoString != videoText.text) {	
			// Singular only when exactly one video remains, e.g. 3 needed and 2 watched.
			string videoWord = numberOfRewardsToUnlock - remainingNumOfRewards [count] == 1 ? "video" : "Videos";
			videoText.text = "OR watch    " + videoWord;
		}

		// Left arrow is hidden on the first bike and the right arrow on the last; with 6 models
		// the right one hides at count 5. The activeSelf checks call SetActive only on a change.
		if (count <= 0 && leftButton.gameObject.activeSelf) {
			leftButton.gameObject.SetActive (false);
		} else if (count >= 1 && !leftButton.gameObject.activeSelf) {
			leftButton.gameObject.SetActive (true);
		} 

		if (count >= 0 && count <= bikeModels.Length - 2 && !rightButton.gameObject.activeSelf) {
			rightButton.gameObject.SetActive (true);
		} else if (count >= bikeModels.Length - 1 && rightButton.gameObject.activeSelf) {
			rightButton.gameObject.SetActive (false);
		}

		// A paid purchase of product n unlocks bike n; the response is cleared once handled.
		if (JCBridge.inAppResponse >= 2 && JCBridge.inAppResponse <= bikeModels.Length) {
			// The range starts at 2 because product 1 is the ad removal bought by
			// ButtonHandler.onRemoveAds.
			PlayerPrefs.SetInt("BikeStatus_"+JCBridge.inAppResponse,1);
			CountBikesUnlock();
			// Select replaces buy and watch-ad only if the bought bike is the one on screen.
			if (JCBridge.inAppResponse == count + 1) {
				showSelectButton(true);
			}
			// Zeroing the response stops the unlock from running again on the next frame.
			JCBridge.inAppResponse = 0;
		}
	}

	/// <summary>
	/// Select shows exactly when buy and watch-ad are hidden, and the reverse.
	/// </summary>
	public void showSelectButton(bool toggle)
	{
		selectBike.gameObject.SetActive (toggle);
		buyBike.gameObject.SetActive (!toggle);
		watchAdButton.gameObject.SetActive (!toggle);
	}

	public void onSelectedBike() {
		if (ButtonHandler.instance != null) {	
			ButtonHandler.instance.playButtonSound ();
		}

		// Unlocked: shows the loading image and loads the scene named level plus the chosen level,
		// e.g. level4. Locked: asks for product count + 1 unless a purchase request is pending.
		if (PlayerPrefs.GetInt ("BikeStatus_" + (count + 1)) != 0) {	
			nextLevelLoading.gameObject.SetActive (true);	
			Application.LoadLevel ("level" + ScrollLevel.selectedLevel);
			selectedItem = count;
		} else {
			if(JCBridge.inAppRequest == 0) {	
				JCBridge.BuyInAppNumber(count+1);
				print("buy bike " + (count+1));
			}	
		}
	} 


	/// <summary>
	/// Adds one to the stored unlock tally, e.g. 2 becomes 3; a missing key counts from 0.
	/// </summary>
	public void CountBikesUnlock(){
		int totalBikesUnlocked = 	PlayerPrefs.GetInt(TOTAL_BIKES_UNLCOKED);

		totalBikesUnlocked++;
		PlayerPrefs.SetInt(TOTAL_BIKES_UNLCOKED,totalBikesUnlocked);

		print ("countBikesUnlocked " + totalBikesUnlocked);
	}

	public void rightButtonClicked() {
		// Blocked on the last bike and while a slide runs; count and selectedItem change together,
		// so the choice survives scene loads.
		if(!isButtonPressed && count < bikeModels.Length - 1) {	

			if (ButtonHandler.instance != null) {	
				ButtonHandler.instance.playButtonSound ();
			}

			count++;

			selectedItem = count;

			isButtonPressed = true;
			StartCoroutine (moveTowardsRight ());



			if (PlayerPrefs.GetInt ("BikeStatus_" + (count + 1)) != 0) {
				print("Active");
				selectBike.gameObject.SetActive(true);
				buyBike.gameObject.SetActive(false);
				watchAdButton.gameObject.SetActive(false);
			} else {
				selectBike.gameObject.SetActive(false);
				buyBike.gameObject.SetActive(true);
				watchAdButton.gameObject.SetActive(true);
			}

		}


	}

	public void leftButtonClicked() {

		// Mirrors rightButtonClicked, but stops at the first bike.
		if (!isButtonPressed && count >= 1) {	


			if (ButtonHandler.instance != null) {	
				ButtonHandler.instance.playButtonSound ();
			}


			count--;

			selectedItem = count;

			print ("bike num " + count);

			isButtonPressed = true;
			StartCoroutine (moveTowardsLeft ());


			if (PlayerPrefs.GetInt ("BikeStatus_" + (count + 1)) != 0) {
				print("Active");
				selectBike.gameObject.SetActive(true);
				buyBike.gameObject.SetActive(false);
				watchAdButton.gameObject.SetActive(false);
			} else {
				selectBike.gameObject.SetActive(false);
				buyBike.gameObject.SetActive(true);
				watchAdButton.gameObject.SetActive(true);

			}
		}

	}

	public void onBack () {	
		if (ButtonHandler.instance != null) {	
			ButtonHandler.instance.playButtonSound ();
		}


		// Hides the model at selectedItem, which the arrow handlers keep equal to count.
		bikeModels [selectedItem].gameObject.SetActive (false);
		loading.gameObject.SetActive (true);
		Application.LoadLevel ("FirstScene");
	}

	IEnumerator moveTowardsRight() {

		float dur = .25f;

		// Only the previous bike (count - 1, sliding out) and the new one (count, placed at
		// leftXPos) stay active; all others are hidden.
		for(int i = 0; i < bikeModels.Length; i++) {		

			if(i == count -1 || i == count) {
				if(i == count) {
					bikeModels[count].gameObject.SetActive(true);
					targetImgRT = bikeModels[count];
					targetImgRT.localPosition = new Vector3(leftXPos,targetImgRT.localPosition.y,targetImgRT.localPosition.z);

					print ("targetImgRT.localPosition.y " + targetImgRT.localPosition.y);
				} else {
					bikeModels[count-1].gameObject.SetActive(true);
					currentImgRT = bikeModels[count-1];
				}

			} else {

				bikeModels[i].gameObject.SetActive(false);

			}
		}

		iTween.MoveTo (currentImgRT.gameObject, iTween.Hash ("position", new Vector3(rightXPos, currentImgRT.localPosition.y,currentImgRT.localPosition.z), "isLocal", true, "time", dur, "easeType", iTween.EaseType.linear));

		// The incoming bike starts 0.1 seconds after the outgoing one. The flag clears 0.35
		// seconds later, once both 0.25-second moves have finished.
		yield return new WaitForSeconds (dur * .4f);
		iTween.MoveTo (targetImgRT.gameObject, iTween.Hash ("position", new Vector3(actualPosition.x, targetImgRT.localPosition.y,targetImgRT.localPosition.z), "isLocal", true, "time", dur, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (dur + .1f);
		isButtonPressed = false;

	}

	public void DisableUnlockAlert() {
		ButtonHandler.instance.playButtonSound();
		// Also turns off the backdrop image on the alert's parent before shrinking the alert.
		rewardAlert.parent.GetComponent<RawImage>().enabled = false;

		iTween.ScaleTo(rewardAlert.gameObject,iTween.Hash("scale",Vector3.zero,"time",.5f,"easeType",iTween.EaseType.easeInBack));

		// Clearing inProgress lets the next request made without a ready video pop the alert
		// again.
		inProgress = 0;
		isAlertActived = 0;
	}

	/// <summary>
	/// Resets the alert scale to zero and stops a pending hide before popping it up so a popup still
	/// running restarts cleanly; the position is saved and put back around the stop.
	/// </summary>
	void PopUpAlert (int num) {
		print ("num " + num);
		Vector3 pos =rewardAlert.position;


		iTween.Stop(rewardAlert.gameObject);
		rewardAlert.localScale = Vector3.zero;
		rewardAlert.position = pos;


		iTween.ScaleTo(rewardAlert.gameObject,iTween.Hash("scale",Vector3.one,"time",.5f,"easeType",iTween.EaseType.easeOutBack));
		rewardAlert.gameObject.SetActive(true);

		StopCoroutine("DisableAlert1");
		StartCoroutine("DisableAlert1");

	}


	void OnAdRewarded()
	{

		// Only giveReward credits a video; the status is reset to none at the end, so each close
		// is handled once.
		if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.giveReward) {

			print("bikeToUnlock " + bikeToUnlock);

			// E.g. with 3 needed and bike 4 at 2, index 3 rises to 3 and bike 4 is unlocked; below
			// the threshold the new count is saved instead.
			remainingNumOfRewards[bikeToUnlock-1]++;

			watchAdButton.gameObject.SetActive(true);

			if(remainingNumOfRewards[bikeToUnlock-1] >=  numberOfRewardsToUnlock) {

				PlayerPrefs.SetInt("BikeStatus_"+bikeToUnlock,1);
				// Select is shown only while that bike is still the one on screen.
				if (bikeToUnlock == count + 1) {
					instance.showSelectButton(true);
				}
			} else {
				PlayerPrefs.SetInt(rewardsOfPlayer+bikeToUnlock,remainingNumOfRewards[bikeToUnlock-1]); 

				watchAdButton.gameObject.SetActive(true);
			}

		}
		else if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.dontGiveReward) {

		}

		JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.none;


	}

	public void OnWatchRewardAd()
	{

		// With a video ready, the target bike is recorded before launch; otherwise the alert pops,
		// once, until it hides.
		if (GoogleMobileAd.IsRewardedVideoReady) {

			ButtonHandler.instance.playButtonSound();
			bikeToUnlock = count +1;
			Debug.Log ("....bikeToUnlock " + bikeToUnlock);
			JCBridge.LaunchRewardVideoAd ();

			Debug.Log ("WatchVideo");
		} else if(inProgress == 0) {
			ButtonHandler.instance.playButtonSound();
			inProgress = 1;
			PopUpAlert(1);			
		}

	}

	IEnumerator moveTowardsLeft() {
		float dur = .25f;

		for(int i = 0; i < bikeModels.Length; i++) {		

			// Mirror of moveTowardsRight: the next bike (count + 1) slides out to leftXPos while
			// the new one enters from rightXPos.
			if(i == count + 1 || i == count) {
				if(i == count) {
					bikeModels[count].gameObject.SetActive(true);
					targetImgRT = bikeModels[count];
					targetImgRT.localPosition = new Vector3(rightXPos,targetImgRT.localPosition.y,targetImgRT.localPosition.z);
				} else {
					bikeModels[count + 1].gameObject.SetActive(true);
					currentImgRT = bikeModels[count + 1];
				}
			} else {

				bikeModels[i].gameObject.SetActive(false);

			}
		}

		iTween.MoveTo (currentImgRT.gameObject, iTween.Hash ("position", new Vector3(leftXPos, currentImgRT.localPosition.y,currentImgRT.localPosition.z), "isLocal", true, "time", dur, "easeType", iTween.EaseType.linear));

		yield return new WaitForSeconds (dur * .4f);
		iTween.MoveTo (targetImgRT.gameObject, iTween.Hash ("position", new Vector3(actualPosition.x, targetImgRT.localPosition.y,targetImgRT.localPosition.z), "isLocal", true, "time", dur, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (dur + .1f);
		isButtonPressed = false;

	}


	IEnumerator DisableAlert1(){	

		// The alert hides three seconds after the latest popup, because PopUpAlert restarts this
		// coroutine.
		yield return new WaitForSeconds(3);

		print ("DisableAlert1");
		iTween.ScaleTo(rewardAlert.gameObject,iTween.Hash("scale",Vector3.zero,"time",.5f,"easeType",iTween.EaseType.easeInBack));
		inProgress = 0;

	}


	void OnDestroy() {
		// Unsubscribing keeps the static event from calling into a destroyed screen.
		GoogleMobileAd.OnRewardedVideoAdClosed -= OnAdRewarded;
	}
}
