/*
 * Routes the game's ad work through one object that survives scene loads. Scene events show or
 * hide the AdMob banner. Init loads the banner, the interstitial and both AdColony video managers
 * once, and runs on first entry to the Main scene if nothing called it earlier. The show methods
 * point a video manager's hooks at this object before showing. Events coming back from those
 * managers are passed on to the public delegates below, so callers subscribe here rather than on
 * the managers.
 */
using UnityEngine;
using System;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Creates a GameObject carrying this component on first access when no instance is stored;
	/// Awake then marks that object to survive scene loads.
	/// </summary>
	public static AdManager Instance
	{
		get 
		{
			if (_instance == null)
				_instance = new GameObject("AdManager").AddComponent<AdManager>();
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Public forwarding targets; each stays null until a caller assigns it, and the matching On
	/// method then only logs.
	/// </summary>
	public AdColony.VideoStartedDelegate onVideoStarted;
	public AdColony.VideoFinishedDelegate onVideoFinished;
	public AdColony.AdAvailabilityChangeDelegate onAdAvailabilityChanged;
	public AdColony.V4VCResultDelegate onV4VCResult;
	
	private bool isInit;
	private static AdManager _instance;		
	
	private int testVersion = 1;
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		// These subscriptions last as long as this object, which outlives scene changes, and are
		// removed in OnDestroy.
		Scene.Manager._OnEnterScene += OnEnterScene;
		Scene.Ingame._OnGame += OnMenuIngame;
		Scene.Ingame._OnLobby += OnMenuLobby;
	}
	
	private void OnDestroy()
	{
		Scene.Manager._OnEnterScene -= OnEnterScene;
		Scene.Ingame._OnGame -= OnMenuIngame;
		Scene.Ingame._OnLobby -= OnMenuLobby;
	}
	
	public void Init()
	{
		// Repeated calls load the banner, interstitial and video ads only once.
		if (isInit) return;
		
		AdmobManager.Instance.LoadBanner();
		AdmobManager.Instance.LoadInterstitial();
		
		// The reward manager's Init comes second, so its availability and start hooks stay set.
		AdColonyNonRewardVideoAdManager.Instance.Init();
		AdColonyRewardVideoAdManager.Instance.Init();
		
		isInit = true;
	}
	
	public void OnEnterScene(Scene.Type sceneType)
	{
		DebugLog("testVersion : " + testVersion);
		
		if (sceneType == Scene.Type.Main)
		{
			if (!isInit) Init();
			
			ShowBannerAd();
		}
	}
	
	public void OnMenuLobby()
	{
		ShowBannerAd();
	}
	
	public void OnMenuIngame()
	{
		HideBannerAd();
	}
	
	// Show No Reward Video
	public void ShowNonRewardVideoAd()
	{
		DebugLog("ShowNonRewardVideoAd");
		
		// Plain assignment replaces whatever hooks the manager already had, so every call
		// re-points them here; this path wires the finished hook but not a reward result.
		AdColonyNonRewardVideoAdManager.Instance.onVideoStarted			= OnVideoStarted;
		AdColonyNonRewardVideoAdManager.Instance.onVideoFinished		= OnVideoFinished;
		AdColonyNonRewardVideoAdManager.Instance.onAdAvailabilityChanged= OnAdAvailabilityChanged;

		AdColonyNonRewardVideoAdManager.Instance.ShowNonRewardVideo();
	}
	
	// Show Reward Video
	public void ShowRewardVideoAd()
	{
		DebugLog("ShowRewardVideoAd");
		
		// This path wires the reward result but not a finished hook.
		AdColonyRewardVideoAdManager.Instance.onVideoStarted			= OnVideoStarted;
		AdColonyRewardVideoAdManager.Instance.onV4VCResult				= OnV4VCResult;
		AdColonyRewardVideoAdManager.Instance.onAdAvailabilityChanged 	= OnAdAvailabilityChanged;
		
		AdColonyRewardVideoAdManager.Instance.ShowRewardVideo();
	}
	
	// Show Banner
	public void ShowBannerAd()
	{
		DebugLog("ShowBannerAd");
		
		AdmobManager.Instance.ShowBanner();
	}
	
	// Hide Banner
	public void HideBannerAd()
	{
		DebugLog("HideBannerAd");
		
		AdmobManager.Instance.HideBanner();
	}
	
	public void OnVideoStarted()
	{
		DebugLog("OnVideoStarted");
		
		if (onVideoStarted != null) onVideoStarted();
			
	}
	
	public void OnVideoFinished(bool ad_shown)
	{
		DebugLog("OnVideoFinished");
		
		if (onVideoFinished != null) onVideoFinished(ad_shown);
		
	}
	
	public void OnAdAvailabilityChanged(bool available, string zone_id)
	{
		DebugLog(string.Format("available : {0}, zone_id : {1}", available, zone_id));
		
		if (onAdAvailabilityChanged != null) onAdAvailabilityChanged(available, zone_id);
	}
	
	public void OnV4VCResult(bool success, string currencyName, int currencyAwarded)
	{
		DebugLog(string.Format("AdManager - success : {0}, currencyName : {1}, currencyAwarded : {2}", success, currencyName, currencyAwarded));
		
		if (onV4VCResult != null) onV4VCResult(success, currencyName, currencyAwarded);
	}
	
	public void DebugLog(params object [] objs)
	{
	}
}
