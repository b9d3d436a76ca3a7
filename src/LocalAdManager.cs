/*
 * Drives banner, interstitial and rewarded-video ads through GoogleMobileAd for the whole game. A
 * single persistent instance reads the ads-removed flag in Awake, creates ads and subscribes to
 * JCBridge requests and GoogleMobileAd callbacks; Update then retries loading every 15 seconds.
 * Interstitials are spaced by dur_btw_ads seconds using a static timer. Rewarded-video results are
 * written back to JCBridge.rewardVideoStatus for game code to read. With ads removed, banner and
 * interstitial handling stop, but rewarded videos stay available.
 */
using UnityEngine;
using System.Collections;

public class LocalAdManager : MonoBehaviour
{
	
	public enum BannerPos
	{
		LowerCenter,
		LowerLeft,
		LowerRight,
		UpperCenter,
		UpperLeft,
		UpperRight,
		none
	}
	
	static GoogleMobileAdBanner banner1;
	public static LocalAdManager instance;
	public BannerPos bannerPos;
	/// <summary>
	/// Set to 1 while a rewarded-video load is pending, loaded or showing; it blocks duplicate
	/// LoadRewardedVideo calls until a failure or close resets it to 0.
	/// </summary>
	int isVideoActived = 0;
	public bool deletePrefs;
	float _time;
	int INVOKE_REWARD_AD_TIME;
	public float dur_btw_ads=10;
	
	void Awake ()
	{
		// Clearing prefs before the read below means the ads-removed flag comes back as 0.
		if (deletePrefs)
			PlayerPrefs.DeleteAll ();
		
		{
			JCBridge.IS_ADS_REMOVED = "isAdsRemoved";
			JCBridge.isAdsRemovedVal = PlayerPrefs.GetInt (JCBridge.IS_ADS_REMOVED);
			if (!GoogleMobileAd.IsInited) {
				GoogleMobileAd.Init ();
			}
            
			if (JCBridge.isAdsRemovedVal != 0 && banner1 != null) {
				DestroyBannerAd ();
			}

			// Duplicates are destroyed before subscribing to anything, which is why OnDestroy only
			// unsubscribes for the kept instance.
			if (instance == null) {
				instance = this;
				DontDestroyOnLoad (this.gameObject);
			}
			else {
				Destroy (this.gameObject);
				return;
			}
			
			INVOKE_REWARD_AD_TIME = 15;
			if (JCBridge.isAdsRemovedVal == 0) {
				CreateBannerAd ();
				LoadInterstitialAd ();
				SubscribeToRemoveAdsEvent ();
				SubscribeToAdsEvents ();
			}

			// Rewarded videos are set up regardless of the ads-removed flag.
			SubscribeToRewardAdsEvents ();
			LoadRewardVideoAd ();	
			dur_btw_ads = (dur_btw_ads < 0) ? 0 : dur_btw_ads;
		}
	}
	
	void Start ()
	{
		

	}


	static bool bannerAdHideInProgress = false;
	static float _adsTime=0;
	void Update ()
	{
		_time += Time.deltaTime;
		_adsTime +=Time.deltaTime;

		// With INVOKE_REWARD_AD_TIME at 15, this retries every 15 seconds any ad that is not
		// already loaded or created; each Load call checks readiness itself.
		if (_time > INVOKE_REWARD_AD_TIME) {
			_time = 0;
			LoadRewardVideoAd ();
			
			if (JCBridge.isAdsRemovedVal == 0) {
				LoadInterstitialAd ();
				CreateBannerAd ();
			}
		}
		
	}
	
	void SubscribeToAdsEvents ()
	{
		GoogleMobileAd.OnInterstitialLoaded += OnInterstitialLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
		GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
		
		JCBridge.OnLaunchAdInterstitial += ShowInterstitialAd;
		JCBridge.OnHideBannerAd += HideBanerAd;
		JCBridge.OnShowBannerAd += ShowBanerAd;
		
		
	}
	
	void SubscribeToRemoveAdsEvent ()
	{
		JCBridge.OnRemoveAds += DestroyBannerAd;
	}
	
	void SubscribeToRewardAdsEvents ()
	{ 
		GoogleMobileAd.OnRewardedVideoLoaded += OnRewardedVideoLoaded;
		GoogleMobileAd.OnRewarded += OnRewarded;
		GoogleMobileAd.OnRewardedVideoAdClosed += OnRewardedVideoAdClosed;
		GoogleMobileAd.OnRewardedVideoAdFailedToLoad += OnRewardedVideoAdFailedToLoad;
		GoogleMobileAd.OnRewardedVideoStarted += OnRewardedVideoStarted;
		GoogleMobileAd.OnRewardedVideoAdOpened += OnRewardedVideoAdOpened;
		JCBridge.OnLaunchRewardVideoAd += ShowRewardVideoAd;
	}
	
	void CreateBannerAd ()
	{
		if (banner1 == null) {
			// BannerPos.none means no banner at all; any other value maps to the matching
			// TextAnchor, with UpperCenter as the starting value.
			if (bannerPos != BannerPos.none) {
				TextAnchor Pos = TextAnchor.UpperCenter;
				switch (bannerPos) {
				case BannerPos.LowerCenter:
					Pos = TextAnchor.LowerCenter;
					break;
				case BannerPos.LowerLeft:
					Pos = TextAnchor.LowerLeft;
					break;
				case BannerPos.LowerRight:
					Pos = TextAnchor.LowerRight;
					break;
				case BannerPos.UpperCenter:
					Pos = TextAnchor.UpperCenter;
					break;
				case BannerPos.UpperLeft:
					Pos = TextAnchor.UpperLeft;
					break;
				case BannerPos.UpperRight:
					Pos = TextAnchor.UpperRight;
					break;
				}
				
				banner1 = GoogleMobileAd.CreateAdBanner (Pos, GADBannerSize.SMART_BANNER);
				print ("....banner1"+banner1);
			}
		}
	}

	public void HideBanerAd(){
		if (JCBridge.isAdsRemovedVal == 0) {
			bannerAdHideInProgress = true;
			// Hiding runs in a coroutine rather than once, so a banner that Update creates while
			// hiding is requested also gets hidden.
			StartCoroutine ("HideBannerAdIfAvailable");
		}
	}

	public void ShowBanerAd(){
		bannerAdHideInProgress = false;
		if (JCBridge.isAdsRemovedVal == 0 && banner1!=null) {
			banner1.Show ();
		}
	}

	IEnumerator HideBannerAdIfAvailable ()
	{
		// Hides every frame until ShowBanerAd clears the flag or ads are removed.
		while (bannerAdHideInProgress) {
			if (banner1 != null) {
				banner1.Hide ();
			}
			yield return null;
			if (JCBridge.isAdsRemovedVal != 0) {
				break;
			}
		}
	}
	
	void LoadInterstitialAd ()
	{
		if (!GoogleMobileAd.IsInterstitialReady)
			GoogleMobileAd.LoadInterstitialAd ();
	}
	
	void OnInterstitialLoaded ()
	{
	}
	
	void OnInterstitialFailedLoading ()
	{
		
	}
	void ShowInterstitialAd ()
	{
		if (JCBridge.isAdsRemovedVal == 0) {
			// Example: with dur_btw_ads at 10, a request 6 seconds after the last close finds
			// _adsTime at 6, so no ad shows and only a load is attempted.
			if (GoogleMobileAd.IsInterstitialReady && _adsTime>dur_btw_ads) {
				_adsTime=0;
				GoogleMobileAd.ShowInterstitialAd ();
			}
			else {
				LoadInterstitialAd ();
			}
		}
	}
	
	void OnInterstitialClosed ()
	{
		// Restarts the spacing from the close rather than the show, and preloads the next
		// interstitial.
		_adsTime = 0;
		LoadInterstitialAd ();
	}
	
	
	void LoadRewardVideoAd ()
	{
		// Requires both no pending load and no ready video, so repeated calls from Update and
		// ShowRewardVideoAd do not stack loads.
		if (isVideoActived == 0 && !GoogleMobileAd.IsRewardedVideoReady) {
			isVideoActived = 1;
			GoogleMobileAd.LoadRewardedVideo ();
		}
	}
	
	void OnRewardedVideoLoaded ()
	{
		isVideoActived = 1;
		Debug.Log ("*********OnRewardedVideoLoaded");
	}
	
	void OnRewardedVideoAdFailedToLoad (int i)
	{
		isVideoActived = 0;
		Debug.Log ("*********OnRewardedVideoAdFailedToLoad");
	}
	
	void ShowRewardVideoAd ()
	{
		if (GoogleMobileAd.IsRewardedVideoReady) {
			print ("........RewardedVideoReadyToShow");
			GoogleMobileAd.ShowRewardedVideo ();
		}
		else {
			print ("........LoadRewardAdAndShow");
			// The video is not shown when it finishes loading; the caller must request it again.
			LoadRewardVideoAd ();
		}
	}
	
	void OnRewardedVideoAdOpened ()
	{
		isVideoActived = 1;
	}
	
	void OnRewardedVideoStarted ()
	{
		isVideoActived = 1;
	}
	
	void OnRewarded (string str, int i)
	{
		Debug.Log ("*********OnRewarded");
		JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.completeWatched;

	}
	
	void OnRewardedVideoAdClosed ()
	{
		Debug.Log ("*********OnRewardedVideoAdClosed");
		// Off mobile, every close counts as a full watch, so the giveReward path is taken.
		if (!Application.isMobilePlatform) {
			JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.completeWatched;
		}
		// OnRewarded must arrive before this close for giveReward; any other status, including
		// none, becomes dontGiveReward.
		if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.completeWatched) {
			JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.giveReward;
		} else if (JCBridge.rewardVideoStatus != JCBridge.RewardVideoStatus.completeWatched) {
			JCBridge.rewardVideoStatus = JCBridge.RewardVideoStatus.dontGiveReward;
		}

		// Resetting isVideoActived is what lets the load below actually run; zeroing _time pushes
		// the next periodic retry a full 15 seconds out.
		_time = 0;
		isVideoActived = 0;
		LoadRewardVideoAd ();
		
	}
	
	void DestroyBannerAd ()
	{
		if (banner1 != null) {
			Debug.Log ("REmoveAdssDestroyed..............");
			GoogleMobileAd.DestroyBanner (banner1.id);
			// Nulling the static reference lets CreateBannerAd build a new banner later if ads are
			// still enabled.
			banner1 = null;
		} else {
			print ("Already DestroyBannerAd");
		}
	}
	void OnDestroy ()
	{
		if (instance == this) {
			Debug.Log ("ON DESTROY CALLED : Destroy LocaladManager..............");
			
			GoogleMobileAd.OnInterstitialLoaded -= OnInterstitialLoaded;
			GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;
			GoogleMobileAd.OnInterstitialClosed -= OnInterstitialClosed;
			
			GoogleMobileAd.OnRewardedVideoLoaded -= OnRewardedVideoLoaded;
			GoogleMobileAd.OnRewarded -= OnRewarded;
			GoogleMobileAd.OnRewardedVideoAdClosed -= OnRewardedVideoAdClosed;
			GoogleMobileAd.OnRewardedVideoAdFailedToLoad -= OnRewardedVideoAdFailedToLoad;
			GoogleMobileAd.OnRewardedVideoStarted -= OnRewardedVideoStarted;
			GoogleMobileAd.OnRewardedVideoAdOpened -= OnRewardedVideoAdOpened;
			
			JCBridge.OnLaunchAdInterstitial -= ShowInterstitialAd;
			JCBridge.OnHideBannerAd -= HideBanerAd;
			JCBridge.OnShowBannerAd -= ShowBanerAd;
			JCBridge.OnLaunchRewardVideoAd -= ShowRewardVideoAd;
			JCBridge.OnRemoveAds -= DestroyBannerAd;
		} else {
			print ("Destroy new copy of LocaAdManger");
		}
	}
}
