/*
 * Wraps the AdColony plugin for a single video zone behind a lazily created shared instance. Init
 * fills in the app and zone ids, configures AdColony with that one zone and points its static
 * callbacks at this object. Each callback first forwards to the matching public delegate when one
 * is set. A show request made while no video is ready is remembered, and the next availability
 * callback reporting this zone as available replays it.
 */
using UnityEngine;

public class AdColonyNonRewardVideoAdManager {
	public AdColony.VideoStartedDelegate onVideoStarted;
	public AdColony.VideoFinishedDelegate onVideoFinished;
	public AdColony.AdAvailabilityChangeDelegate onAdAvailabilityChanged;
	private static AdColonyNonRewardVideoAdManager instance = null;

	public string appVersion = "1.0";
	public string appId = string.Empty;
	public string zoneString = string.Empty;

	public static AdColonyNonRewardVideoAdManager Instance {
		get {
			if (instance == null) {
				instance = new AdColonyNonRewardVideoAdManager ();
			}
			return instance;
		}
	}

	public void Init() {
		ConfigureZoneString ();
		AdColony.Configure (appVersion, appId, new string[] { zoneString });
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
	}

	public void ConfigureZoneString () {
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneString = "YOUR_ADCOLONY_VIDEO_ZONE_ID";
	}

	/// <summary>
	/// Set when a show is requested with no video ready; only OnAdAvailabilityChange reads it, and
	/// only for the configured zone.
	/// </summary>
	bool isWait = false;
	public void ShowNonRewardVideo() {
		if (AdColony.IsVideoAvailable (zoneString)) {
			AdColony.ShowVideoAd (zoneString);
		} else {
			isWait = true;
		}
	}

	public void OnAdAvailabilityChange(bool availability, string zoneId) {
		if (onAdAvailabilityChanged != null) {
			onAdAvailabilityChanged (availability, zoneId);
		}
		if (availability) {
			if (zoneId == zoneString) {
				if (isWait) {
					ShowNonRewardVideo ();
					isWait = false;
				}
			}
		}
	}

	public void OnVideoStarted() {
		if (onVideoStarted != null) {
			onVideoStarted ();
		}
	}

	public void OnVideoFinished(bool ad_shown) {
		if (onVideoFinished != null) {
			onVideoFinished (ad_shown);
		}
	}
}
