/*
 * Runs the game's ad layer as a persistent singleton. It sets up four ad networks in Awake,
 * chooses a network for each interstitial or rewarded video by a weighted random draw, and follows
 * each display in a coroutine. Every SDK callback ends in OnCloseAd or OnFailToLoad, which set the
 * shared closeAd and failAd flags that the coroutines poll each frame. On a failure the coroutine
 * draws again and retries until its chances run out or five seconds pass. cachedAdType and
 * cachedAdPlatform carry the network chosen by CacheRandomInterstitial into ShowInterstitial, and
 * each step is appended to logs.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using System;
using System.Collections.Generic;

public class Ads : MonoBehaviour {
	
	/// <summary>
	/// Entries are only appended here, so the list grows for the life of the object.
	/// </summary>
	public List<string> logs = new List<string>();
	
	private static Ads instance;
	/// <summary>
	/// Set in Awake, so the most recently awakened Ads object is the one returned.
	/// </summary>
	public static Ads Instance { get { return instance; } }
	
	/// <summary>
	/// Set in Awake, on each accepted ShowInterstitial and when a rewarded video closes;
	/// canShowInterstitial measures the SecBetweenAds cooldown from it.
	/// </summary>
	private System.DateTime lastAdShowTime;
	private bool requestingCB;
	private bool requestingPH;
	private bool requestingHZ;
	private bool requestingUA;
	
	/// <summary>
	/// Set by ShowRewardedVideo and ShowMoreGames and cleared by their close handlers; while it is
	/// true, LAUNCH interstitials are refused.
	/// </summary>
	private bool showingManualAd;
	
	// Cached Ads
	private AdType cachedAdType;
	/// <summary>
	/// NONE means no network is chosen; C_ShowInterstitial resets it to NONE after every display,
	/// so the next ShowInterstitial draws again.
	/// </summary>
	private AdPlatform cachedAdPlatform;
	/// <summary>
	/// True from the start of either display coroutine until one second after it ends; while true,
	/// new rewarded videos and interstitials are refused.
	/// </summary>
	private bool isShowingInterstitial;
	
	// Flags
	private bool failAd;
	/// <summary>
	/// closeAd is set only by OnCloseAd and failAd only by OnFailToLoad; both coroutines clear them
	/// before their first attempt.
	/// </summary>
	private bool closeAd;
	/// <summary>
	/// Set on completion by Chartboost, by Heyzap's incentivized_result_complete state, or by a
	/// Finished Unity result; it is read only once closeAd is set.
	/// </summary>
	private bool rewardAd;
	
	public delegate void CloseAd();
	/// <summary>
	/// Raised from OnCloseAd, which also runs on timeout and when retries run out, so subscribers
	/// hear about it even if no ad appeared.
	/// </summary>
	public event CloseAd onCloseAd;
	
	public delegate void ClickMoreGames();
	public event ClickMoreGames onClickMoreGames;
	
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		// HEYZAP INIT
		HeyzapAds.start(SocialGlobalVar.heyZapID, HeyzapAds.DISABLE_MEDIATION | HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
		
		// add our interstitial handler
		HZInterstitialAd.AdDisplayListener listenerInterstitialHZ = delegate(string adState, string adTag) {
			// Only the "hide" and "failed" states matter here; any other Heyzap state is ignored.
			if( adState.Equals("hide") ) {
				HZ_OnCloseAd();
			}
			if( adState.Equals("failed") ) {
				HZ_didFailToLoad();
			}
		};
		HZInterstitialAd.setDisplayListener(listenerInterstitialHZ);
		
		HZIncentivizedAd.AdDisplayListener listenerIncentHZ = delegate(string adState, string adTag) {
			// The reward is noted here, and the display only counts as closed when the later
			// "hide" state arrives.
			if( adState.Equals("incentivized_result_complete") ) {
				rewardAd = true;
			}
			if( adState.Equals("hide") ) {
				HZ_OnCloseRewardedVideos();
			}
			if( adState.Equals("failed") ) {
				HZ_didFailToLoadRewardedVideo();
			}
		};
		HZIncentivizedAd.setDisplayListener(listenerIncentHZ);
		// Automatic fetching is disabled at start, so the rewarded video is fetched here and
		// fetched again after each close in HZ_OnCloseRewardedVideos.
		HZIncentivizedAd.fetch();
		
		// PLAYHAVEN INIT
		Playhaven.init(SocialGlobalVar.androidAppToken, SocialGlobalVar.androidAppSecret);
		Playhaven.requestAppOpen();
		// PlayHaven's failure and dismissal events serve both interstitials and the MENU
		// placement; the handlers tell them apart by tag.
		PlayhavenManager.contentRequestFailedEvent += PH_didFailToLoad;
		PlayhavenManager.contentDismissedEvent += PH_OnCloseAd;
		
		// UNITY INIT
		if (UnityEngine.Advertisements.Advertisement.isSupported)
		{
			UnityEngine.Advertisements.Advertisement.allowPrecache = true;
			UnityEngine.Advertisements.Advertisement.Initialize(SocialGlobalVar.UnityAdGameID, false);
		}
		
		// CHARTBOOST INIT
		
		// Interstitial
		Chartboost.didFailToLoadInterstitial += CB_didFailToLoad;
		Chartboost.didDismissInterstitial += CB_OnCloseAd;
		// A click is handled the same as a dismissal, so it also ends the display coroutine.
		Chartboost.didClickInterstitial += CB_OnCloseAd;
		
		// MoreApps
		Chartboost.didDismissMoreApps += CB_OnCloseMoreGames;
		// A MoreApps failure uses the overload that takes an error and hides the preloader just
		// like a dismissal does.
		Chartboost.didFailToLoadMoreApps += CB_OnCloseMoreGames;
		
		// RewardedVideo
		Chartboost.didDismissRewardedVideo += CB_OnCloseRewardedVideos;
		Chartboost.didFailToLoadRewardedVideo += CB_didFailToLoadRewardedVideo;
		Chartboost.didCompleteRewardedVideo += CB_OnCompleteRewardedVideo;
		
		// A display by any Chartboost format hides the preloader at once, before the ad is closed.
		Chartboost.didDisplayMoreApps += CB_OnDisplay;
		Chartboost.didDisplayInterstitial += CB_OnDisplay;
		Chartboost.didDisplayRewardedVideo += CB_OnDisplay;
		
		// Initialized
		lastAdShowTime = System.DateTime.Now;
		// Pre-chooses a GAMEOVER network at launch; because lastAdShowTime was just set, the
		// SecBetweenAds cooldown starts counting from launch.
		CacheRandomInterstitial(AdType.GAMEOVER);
	}
	
	
	void OnApplicationPause(bool pauseStatus) {
        // When the app resumes, a LAUNCH interstitial is tried; canShowInterstitial decides
        // whether it actually shows.
        if (!pauseStatus)
        {
			Playhaven.requestAppOpen();
			ShowInterstitial(AdType.LAUNCH);
		}
    }
	
	/// <summary>
	/// Adds the weights into thresholds and picks the first one above the draw. For example,
	/// weights 40/30/20/10 give thresholds 40, 70, 90 and 100, and a draw of 75 picks HZ. A NONE
	/// type or a total other than 100 only logs an error. If the total is below 100 and the draw
	/// lands above it, nothing is cached and the previous choice stays.
	/// </summary>
	public void CacheRandomInterstitial(AdType adType) {
		
		if (adType == AdType.NONE)
			Debug.LogError("Cannot cache null ad");
		
		int ChartboostProb = SocialGlobalVar.CB_Prob;
		int PlayHavenProb = ChartboostProb + SocialGlobalVar.PH_Prob;
		int HeyZapProb = PlayHavenProb + SocialGlobalVar.HZ_Prob;
		int UnityProb = HeyZapProb + SocialGlobalVar.UA_Prob;
		
		int drawProb = UnityEngine.Random.Range(0, 100);
		
		if (UnityProb != 100)
			Debug.LogError("Probability of Ads must be 100");
		
		if (drawProb < ChartboostProb) {
			CacheInterstitial(adType, AdPlatform.CB);
		} else if (drawProb < PlayHavenProb) {
			CacheInterstitial(adType, AdPlatform.PH);
		} else if (drawProb < HeyZapProb) {
			CacheInterstitial(adType, AdPlatform.HZ);
		} else if(drawProb < UnityProb){
			CacheInterstitial(adType, AdPlatform.UA);
		} 
	}
	
	/// <summary>
	/// Records the type and platform before prefetching. UA has no prefetch step;
	/// ShowInterstitialNow checks isReady when it shows.
	/// </summary>
	private void CacheInterstitial(AdType adType, AdPlatform adPlatform) {
		logs.Add("Caching " + adPlatform + "(" + adType + ")");
		
		cachedAdType = adType;
		cachedAdPlatform = adPlatform;
		
		switch (cachedAdPlatform)
		{
			case AdPlatform.CB:
				Chartboost.cacheInterstitial(CBLocation.Default);
				break;
			case AdPlatform.PH:
				Playhaven.preloadContentRequest(getTag(adType));
				break;
			case AdPlatform.HZ:
				HZInterstitialAd.fetch();
				break;
		}
	}
	
	/// <summary>
	/// If a display is already running, the request is dropped, but showingManualAd stays set.
	/// </summary>
	public void ShowRewardedVideo()
	{
		showingManualAd = true;
		if (!isShowingInterstitial)
			StartCoroutine(C_ShowRewardedVideo());
	}
	
	/// <summary>
	/// Makes up to 11 attempts: the first, then one retry per failure until displayChance reaches
	/// 0. The 5-second timeout builds up across all attempts and is never reset, so it caps the
	/// whole sequence, not each try.
	/// </summary>
	IEnumerator C_ShowRewardedVideo()
	{
		failAd = false;
		closeAd = false;
		rewardAd = false;
		isShowingInterstitial = true;
		
		bool isTimeout = false;
		int displayChance = 10;	// if fail all, show No Ad Found
		
		float timeout = 0;
		
		// A network that fails at once, such as Unity Ads when not ready, sets failAd here, and
		// the first pass of the loop acts on it.
		ShowRewardedVideoNow(); // try to show ad once
		MNP.ShowPreloader("Please Wait", "Loading...");
		
		while (true) {
			while (!failAd && !closeAd)
			{
				timeout += Time.deltaTime;
				if (timeout > 5)
				{
					logs.Add("Timeout");
					new MobileNativeMessage("Sorry!", "No Ad Found!");	
					
					isTimeout = true;
					OnCloseAd();
					break;	
				}
				yield return null;
			}
			
			if (isTimeout)
			{
				break;
			}
			
			// closeAd is checked before failAd, so a handler that sets both, as
			// HZ_OnCloseRewardedVideos does, counts as a close.
			if (closeAd)
			{
				// The reward is granted only on close; a timeout or a give-up grants nothing even
				// if rewardAd was set.
				if (rewardAd)
					SocialGlobalVar.hasRewardedThisRound = true;
				lastAdShowTime = System.DateTime.Now;
				break;	
			}
			
			if (failAd)
			{
				// Starting at 10, each handled failure takes one; the failure that arrives after
				// ten retries gives up and shows the message.
				if (displayChance == 0)
				{
					logs.Add("Failed too many times!");
					new MobileNativeMessage("Sorry!", "No Ad Found!");	
					OnCloseAd();
					break;
				}
				
				failAd = false;
				displayChance --;
				
				logs.Add ("fail to display, chances left : " + displayChance);
				
				// try to post random new ad again
				ShowRewardedVideoNow();
			}
		}
		
		MNP.HidePreloader();
        MNP.HidePreloader();
			
		yield return new WaitForSeconds(1f);	// turn off only when more than one preloader activated..
		// Clearing the guard only after the one-second wait keeps a new request from starting
		// during that second.
		isShowingInterstitial = false;
		
		logs.Add ("DISPLAY REWARD COMPLETE!!!");
	}
	
	// Implement your random roll to display
	private void ShowRewardedVideoNow()
	{
		// Uses the same weighted draw as CacheRandomInterstitial, but over three networks;
		// PlayHaven is not used for rewarded video.
		int ChartboostProb = SocialGlobalVar.CB_Rewarded_Prob;
		int HeyZapProb = ChartboostProb + SocialGlobalVar.HZ_Rewarded_Prob;
		int UnityProb = HeyZapProb + SocialGlobalVar.UA_Rewarded_Prob;
		
		int drawProb = UnityEngine.Random.Range(0, 100);
		
		if (UnityProb != 100)
			Debug.LogError("Probability of Ads must be 100");

		if (drawProb < ChartboostProb) {
			ShowRewardedVideoNow(AdPlatform.CB);
		} else if (drawProb < HeyZapProb) {
			ShowRewardedVideoNow(AdPlatform.HZ);
		} else if (drawProb < UnityProb) {
			ShowRewardedVideoNow(AdPlatform.UA);
		} 
	}
	
	/// <summary>
	/// For UA, a Skipped result counts as a close without reward, a Finished result as a close with
	/// reward, and a not-ready state as an immediate failure.
	/// </summary>
	private void ShowRewardedVideoNow(AdPlatform platform)
	{
		switch (platform)
		{
		case AdPlatform.CB:
			logs.Add("Show Rewarded Videos (CB)");
			Chartboost.showRewardedVideo(CBLocation.Default);
			break;
		case AdPlatform.UA:
			logs.Add("Show Rewarded Videos (UA)");
			if (UnityEngine.Advertisements.Advertisement.isReady()) {
				UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions{
				     pause = true,
				     resultCallback = result => {
				          if(result == UnityEngine.Advertisements.ShowResult.Failed) {
				          		UA_didFailToLoadRewardedVideo();
				          } else {
				               	rewardAd = result == UnityEngine.Advertisements.ShowResult.Finished;
				               	UA_OnCloseRewardedVideos();     
						  }
				     }
				});
			} else {
				UA_didFailToLoadRewardedVideo();
			}
			break;
		case AdPlatform.HZ:
			logs.Add("Show Rewarded Videos (HZ)");
			HZIncentivizedAd.show();
			break;
		}
	}
	
	/// <summary>
	/// No coroutine or timeout follows this: the Chartboost MoreApps close and failure handlers or
	/// the PlayHaven MENU handlers hide the preloader. With PH_Prob_MENU at 30, draws 0 to 29 go to
	/// PlayHaven.
	/// </summary>
	public void ShowMoreGames()
	{
		showingManualAd = true;
		
		MNP.ShowPreloader("Please Wait", "Loading...");

		if (UnityEngine.Random.Range(0, 100) < SocialGlobalVar.PH_Prob_MENU)
		{
			logs.Add("Show More Games (PH)");
			Playhaven.sendContentRequest(getTag(AdType.MENU), true, true, null);
		} else {
			logs.Add("Show More Games (CB)");
			Chartboost.showMoreApps(CBLocation.Default);
		}
	}
	
	
	// Called from elsewhere to explicity display a Chart
	public bool ShowInterstitial(AdType adType) {
		if (adType == AdType.NONE)
			Debug.LogError("Cannot show null ad");
		
		if (!canShowInterstitial(adType))
		{
			logs.Add("Cannot show " + adType);
			return false;
		}
		
		if (cachedAdPlatform == AdPlatform.NONE || adType != cachedAdType) {
			logs.Add("Not cached... requesting a random cache.");
			CacheRandomInterstitial(adType);
		}
		
		logs.Add("Showing " + cachedAdPlatform + "(" + cachedAdType + ")");
		
		lastAdShowTime = System.DateTime.Now;
		
		StartCoroutine(C_ShowInterstitial());
		
		return true;
	}
	
	/// <summary>
	/// Works like C_ShowRewardedVideo with 6 attempts, no user message and no reward. Each retry
	/// calls CacheRandomInterstitial again, which overwrites cachedAdPlatform before the show.
	/// </summary>
	IEnumerator C_ShowInterstitial()
	{
		failAd = false;
		closeAd = false;
		// failAd is cleared before this call, so a failure reported during the call is caught on
		// the first pass of the loop.
		ShowInterstitialNow(cachedAdPlatform, cachedAdType);	// try it once...
		isShowingInterstitial = true;
		
		bool isTimeout = false;
		int displayChance = 5;	// if fail all, show No Ad Found
		
		float timeout = 0;
		
		MNP.ShowPreloader("Please Wait", "Loading...");

		while (true) {
			while (!failAd && !closeAd)
			{
				timeout += Time.deltaTime;
				if (timeout > 5)
				{
					logs.Add("Timeout");
					
					isTimeout = true;
					OnCloseAd();
					break;	
				}
				yield return null;
			}
			
			if (isTimeout)
			{
				break;
			}
			
			if (closeAd)
			{
				break;	
			}
			
			if (failAd)
			{
				if (displayChance == 0)
				{
					logs.Add("Failed too many times!");
					OnCloseAd();
					break;
				}
				
				failAd = false;
				displayChance --;
				
				logs.Add ("fail to display, chances left : " + displayChance);
				// try to post random new ad again
				CacheRandomInterstitial(cachedAdType);
				ShowInterstitialNow(cachedAdPlatform, cachedAdType);
			}
		}
		
		MNP.HidePreloader();
        MNP.HidePreloader();
			
		yield return new WaitForSeconds(1f);	// turn off only when more than one preloader activated..
		// Because the platform is reset to NONE, the next ShowInterstitial is forced to draw
		// again.
		cachedAdType = AdType.NONE;		// Important!
		cachedAdPlatform = AdPlatform.NONE;
		isShowingInterstitial = false;
		
		logs.Add ("AD DISPLAY COMPLETE!!!");
	}
	
	/// <summary>
	/// The checks run in order. Any type is refused during a display, and LAUNCH is also refused
	/// during a manual ad. LAUNCH then passes, ignoring the cooldown, when no block, no PRO and no
	/// game in progress. After that, inside the cooldown any non-MENU type is refused and
	/// blockNextAd is cleared. For example, with SecBetweenAds 60 and the last ad 30 s ago,
	/// GAMEOVER returns false. Outside the cooldown, or for MENU, PRO refuses non-MENU types and a
	/// blocked LAUNCH uses up the block.
	/// </summary>
	private bool canShowInterstitial(AdType adType)
	{
		
		if (showingManualAd)
		{
			// Stop Launch type (this is only for PRO exemption)
			if (adType == AdType.LAUNCH)
				return false;
		}
		
		System.DateTime curTime = System.DateTime.Now;
		
		double diff = (curTime - lastAdShowTime).TotalSeconds;
		
		
		if (isShowingInterstitial)
			return false;
			
		// For now, if launch, show it. No need for other checks.
		if (adType == AdType.LAUNCH)
		{
			if (!SocialGlobalVar.blockNextAd && !SocialGlobalVar.isPRO && !GameController.Instance.gamePlaying)
			{
				logs.Add("Launching Launch Ad");
				return true;
			}
		}

		
		if (diff >= SocialGlobalVar.SecBetweenAds || adType == AdType.MENU)
		{
			// MENU is always ok 
			if (adType != AdType.MENU && SocialGlobalVar.isPRO)
			{
				return false;
			}
			if (adType == AdType.LAUNCH && SocialGlobalVar.blockNextAd)
			{
				SocialGlobalVar.blockNextAd = false;
				return false;
			}
		} else {
			// If ad is less time than prob / whatever, ignore any signals to block next ad..
			SocialGlobalVar.blockNextAd = false;
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Unity Ads shows its default placement (null), and any result other than Failed, including
	/// Skipped, counts as a close.
	/// </summary>
	private void ShowInterstitialNow(AdPlatform platform, AdType adType)
	{
		string tag = getTag(adType);
		switch (platform)
		{
			case AdPlatform.PH:
				Playhaven.sendContentRequest(tag, true, true, null);
				break;
			case AdPlatform.CB:
				Chartboost.showInterstitial(CBLocation.Default);
				break;
			case AdPlatform.HZ:
				HZInterstitialAd.show();
				break;
			case AdPlatform.UA:
				if (UnityEngine.Advertisements.Advertisement.isReady()) {
					UnityEngine.Advertisements.ShowOptions myOptions = new UnityEngine.Advertisements.ShowOptions();
					myOptions.pause = true;
					myOptions.resultCallback = result => {
						if(result == UnityEngine.Advertisements.ShowResult.Failed) {
							UA_didFailToLoad();
						} else {
							UA_OnCloseAd();
						}
					};
					UnityEngine.Advertisements.Advertisement.Show(null, myOptions);
				} else
					UA_didFailToLoad();
				break;
		}
	}
	
	private void CB_OnDisplay(CBLocation loc)
	{
		logs.Add("CB Ad Showing!");
		MNP.HidePreloader();
	}
	
	/// <summary>
	/// Rewarded failures only set failAd; the retry is chosen by C_ShowRewardedVideo.
	/// </summary>
	private void CB_didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		logs.Add("CB Rewarded Video Failed!");
		OnFailToLoad();
	}
	
	private void HZ_didFailToLoadRewardedVideo() {
		logs.Add("HZ Rewarded Video Failed!");
		OnFailToLoad();
	}
	
	private void UA_didFailToLoadRewardedVideo() {
		logs.Add("UA Rewarded Video Failed!");
		OnFailToLoad();
	}
	
	/// <summary>
	/// Clears the manual-ad flag so LAUNCH interstitials are allowed again; it is subscribed to
	/// didDismissRewardedVideo.
	/// </summary>
	private void CB_OnCloseRewardedVideos(CBLocation loc) {
		logs.Add("CB RewardedAd Closed!");
		showingManualAd = false;
		MNP.HidePreloader();
		OnCloseAd();
	}
	private void CB_OnCloseRewardedVideos(CBLocation loc, CBImpressionError err) {
		logs.Add("CB RewardedAd Closed!");
		showingManualAd = false;
		MNP.HidePreloader();
		OnCloseAd();
	}
	
	/// <summary>
	/// Only notes the reward; it is granted when the dismissal sets closeAd.
	/// </summary>
	private void CB_OnCompleteRewardedVideo(CBLocation loc, int reward) {
		rewardAd = true;
	}
	
	private void UA_OnCloseRewardedVideos(){
		logs.Add("UA RewardedAd Closed!");
		showingManualAd = false;
		MNP.HidePreloader();
		OnCloseAd();
	}
	
	/// <summary>
	/// Fetches the next incentivized ad, then sets both failAd and closeAd; the coroutine checks
	/// closeAd first and so treats this as a close.
	/// </summary>
	private void HZ_OnCloseRewardedVideos() {
		logs.Add("HZ RewardedAd Closed!");
		showingManualAd = false;
		HZIncentivizedAd.fetch();
		MNP.HidePreloader();
		OnFailToLoad();
		OnCloseAd();
	}
	
	private void CB_OnCloseMoreGames(CBLocation loc) {
		logs.Add("CB MoreGames Closed!");
		showingManualAd = false;
		MNP.HidePreloader();
	}
	private void CB_OnCloseMoreGames(CBLocation loc, CBImpressionError err) {
		logs.Add("CB MoreGames Closed!");
		showingManualAd = false;
		MNP.HidePreloader();
	}
	private void PH_OnCloseMoreGames() {
		logs.Add("PH MoreGames Closed!");
		showingManualAd = false;
		MNP.HidePreloader();
	}
	
	private void CB_OnCloseAd(CBLocation loc)
	{
		logs.Add("CB Ad Closed!");
		OnCloseAd();
	}
	
	/// <summary>
	/// Dismissal of the MENU placement goes to the more-games path and does not set closeAd.
	/// </summary>
	private void PH_OnCloseAd(string placement, string error)
	{
		// This is for moregames for now..
		if (placement == getTag(AdType.MENU))
		{
			PH_OnCloseMoreGames();
			return;
		}
		
		logs.Add("PH Ad Closed!");
		OnCloseAd();
	}
	
	private void HZ_OnCloseAd()
	{
		logs.Add("HZ Ad Closed!");
		OnCloseAd();
	}
	
	private void UA_OnCloseAd()
	{
		logs.Add("UA Ad Closed!");
		OnCloseAd();
	}
	
	/// <summary>
	/// Sets the flag the coroutines poll and then notifies subscribers; this runs even when no
	/// coroutine is waiting.
	/// </summary>
	private void OnCloseAd()
	{
		closeAd = true;
		if (onCloseAd != null)
			onCloseAd();
	}
	
	private void CB_didFailToLoad(CBLocation location, CBImpressionError error)
	{
		logs.Add("CB Ad Failed!");
		OnFailToLoad();
	}
	
	/// <summary>
	/// A failed MENU request is handled like a close, so the preloader is still hidden.
	/// </summary>
	private void PH_didFailToLoad(string placement, string error)
	{
		if (placement == getTag(AdType.MENU))
		{
			PH_OnCloseMoreGames();
			return;
		}
		
		logs.Add("PH Ad Failed!");
		OnFailToLoad();
	}
	
	private void HZ_didFailToLoad()
	{
		logs.Add("HZ Ad Failed!");
		OnFailToLoad();
	}
	
	private void UA_didFailToLoad()
	{
		logs.Add("UA Ad Failed!");
		OnFailToLoad();
	}
	
	/// <summary>
	/// Only sets the flag; the retry is made by whichever coroutine is polling. Without one, the
	/// flag stays set until the next coroutine clears it.
	/// </summary>
	private void OnFailToLoad()
	{
		failAd = true;
	}
	
	/// <summary>
	/// Maps a type to its PlayHaven placement tag; a type with no case, such as NONE, gets
	/// string.Empty.
	/// </summary>
	private string getTag(AdType type)
	{
		switch (type)
		{
			case AdType.GAMEOVER:
				return "level_complete";
			case AdType.LAUNCH:
				return "game_launch";
			case AdType.MENU:
				return "main_menu";
		}
		return string.Empty;
	}
}
