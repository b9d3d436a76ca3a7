/*
 * Static relay between game code and the ad and billing components. Callers invoke its static
 * methods, which do one of two things: set shared flags and counters that other components poll
 * each frame, or raise the static events that LocalAdManager and LocalBillingManager subscribe to.
 * The ads-removed state lives in isAdsRemovedVal, which LocalAdManager loads from PlayerPrefs, and
 * it gates interstitial requests. The events start with empty delegates, so raising them needs no
 * null check; OnContinueAdRewarded has no such default.
 */
using UnityEngine;

public class JCBridge : MonoBehaviour
{
    public static int isCrashed = 0;
	public static int inAppRequest = 0;
	public static int inAppResponse = 0;
	public static int lbNumber = 0;
	public static int lbScore = 0;
    public static bool unlockAll = false;
    public static bool lbLaunch = false;
	public static bool achLaunch = false;
	public static bool interstitialLaunch = false;
	public static bool rewardvideoAdLaunched = false;
	public static int isAdsRemovedVal = 0;
	public static int purchaseFlag = 0;
	public static int isVideoWatched = 0;
	public static int rewardFlag =  0;
	/// <summary>
	/// Set to completeWatched by LocalAdManager.OnRewarded, then turned into giveReward or
	/// dontGiveReward when the video closes.
	/// </summary>
	public static  RewardVideoStatus rewardVideoStatus = RewardVideoStatus.none;
	public static string IS_ADS_REMOVED;
	public static string inAppMessage;
	public static int inAppInProgress = 0;

	[HideInInspector]
	public enum RewardVideoStatus { 
		none = 0, 
		completeWatched = 1, 
		inCompleteWatched = 2, 
		giveReward = 3, 
		dontGiveReward = 4 
	}
	
	#region All Events
	
	 public static event System.Action OnRemoveAds = delegate { };
	 public static event System.Action OnLaunchAdInterstitial = delegate { };
	 public static event System.Action OnLaunchRewardVideoAd = delegate { };
	 public static event System.Action<int> OnBuyInAppNumber = delegate { };
	 public static event System.Action OnBuyInAppRequest = delegate { };
	 public static event System.Action OnHideBannerAd = delegate { };
	 public static event System.Action OnShowBannerAd = delegate { };
     public delegate void ContinueAdRewarded();
     public static event ContinueAdRewarded OnContinueAdRewarded;
	
	#endregion
	
	/// <summary>
	/// Resets the request, leaderboard and launch flags whenever a JCBridge object awakes; the
	/// ads-removed and reward-status fields keep their values.
	/// </summary>
	void Awake ()
	{
        isCrashed = 0;
		inAppRequest = 0;
		inAppResponse = 0;
		lbNumber = 0;
		lbScore = 0;
		purchaseFlag = 0;
		lbLaunch = false;
        achLaunch = false;
		interstitialLaunch = false;
		rewardFlag = 0; 
	}
	

	
	public static void SubmitScore (int leaderboardSerialNumberInUltimateMobileSettings, int leaderboardScoreToBeSubmitted)
	{
		lbNumber = leaderboardSerialNumberInUltimateMobileSettings;
		lbScore = leaderboardScoreToBeSubmitted;
		
	}
	
	public static void LaunchLeaderboards ()
	{
		lbLaunch = true;
	}

	public static void LaunchAchievements ()
	{
		achLaunch = true;
	}
	
	public static void LaunchAdInterstitial ()
	{
		if (isAdsRemovedVal == 0) {
			print ("LaunchAdInterstitial ");
			OnLaunchAdInterstitial ();
		} else {
			print ("Already Ads Removed ");
		}
	}
	
	public static void BuyInAppNumber (int num)
	{
		// The product number is 1-based: with three configured products, num 3 checks 2 < 3 and
		// proceeds, while num 4 checks 3 < 3 and nothing is raised.
		if (num-1 < UltimateMobileSettings.Instance.InAppProducts.Count) {
			inAppInProgress = 1;
			inAppRequest = num;
			OnBuyInAppRequest ();
			OnBuyInAppNumber (num);
			print ("Try buing" + num);
		}
	}
	
	public static void LaunchRewardVideoAd ()
	{
		OnLaunchRewardVideoAd ();
	}
	
	//This function will be called to remove the Ads in Game
	public static void RemoveAds ()
	{
		print ("REmoveAdsss subs "+OnRemoveAds.GetInvocationList().Length);
		// Persists under the key that LocalAdManager.Awake assigns, so later launches read the
		// removed state back.
		PlayerPrefs.SetInt (IS_ADS_REMOVED, 1);
		isAdsRemovedVal = 1;
		OnRemoveAds ();
	}

	public static void HideBannerAd ()
	{
		OnHideBannerAd ();
	}

	public static void ShowBannerAd ()
	{
		OnShowBannerAd ();
	}


}
