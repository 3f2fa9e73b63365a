/*
 * Starts a reward video through AdManager after hooking its start and result callbacks, and
 * forwards them to the static onVideoAdsStart and onVideoAdsComplete events. A successful result
 * becomes FINISHED and any other result FAILED.
 */
using UnityEngine;

/// <summary>
/// Shows the reward video through AdManager and reports its start and result.
/// </summary>
public class InAppAdsManager
{
	public enum ADS_SHOW_STATE
	{
		PLAY_CONTINUE,
		FINISHED,
		FAILED
	}

	public delegate void EventOn();
	public delegate void EventVideoAdsComplete(ADS_SHOW_STATE adsShowState);

	public static EventOn onVideoAdsStart;
	public static EventVideoAdsComplete onVideoAdsComplete;

	public static void OnShowVideoAds(ADS_SHOW_STATE state)
	{
		// Plain assignment replaces any handlers AdManager held before. Both are set before the
		// show call.
		AdManager.Instance.onVideoStarted = OnVideoStarted;
		AdManager.Instance.onV4VCResult = OnV4VCResult;

		AdManager.Instance.ShowRewardVideoAd();
	}

	static void OnVideoStarted()
	{
		if (onVideoAdsStart != null)
			onVideoAdsStart();
	}

	static void OnV4VCResult(bool success, string currencyName, int currencyAwarded)
	{
		if (onVideoAdsComplete != null)
			onVideoAdsComplete(success ? ADS_SHOW_STATE.FINISHED : ADS_SHOW_STATE.FAILED);
	}
}
