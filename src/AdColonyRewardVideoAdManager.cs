/*
 * Does the same as the non-reward manager but for a reward zone. Init configures AdColony with
 * that one zone and points its availability, reward-result and video-started callbacks at this
 * instance. Each callback forwards to the matching public delegate if one is set. A reward video
 * requested while none is ready is deferred and shown when the zone next reports available.
 */
using UnityEngine;

public class AdColonyRewardVideoAdManager {
	public AdColony.VideoStartedDelegate onVideoStarted;
	public AdColony.VideoFinishedDelegate onVideoFinished;
	public AdColony.AdAvailabilityChangeDelegate onAdAvailabilityChanged;
	public AdColony.V4VCResultDelegate onV4VCResult;
	private static AdColonyRewardVideoAdManager instance;

	public string appVersion = "1.0";
	public string appId = string.Empty;
	public string zoneString = string.Empty;

	public static AdColonyRewardVideoAdManager Instance {
		get {
			if (instance == null) {
				instance = new AdColonyRewardVideoAdManager ();
			}
			return instance;
		}
	}

	public void Init() {
		ConfigureZoneString ();
		AdColony.Configure (appVersion, appId, new string[] { zoneString });
		// Both managers assign these same static AdColony callbacks, so whichever Init runs last
		// owns the availability and video-started events.
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnVideoStarted = OnVideoStarted;
	}

	public void ConfigureZoneString () {
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneString = "YOUR_ADCOLONY_REWARD_ZONE_ID";
	}

	bool isWait = false;
	public void ShowRewardVideo() {
		if (AdColony.IsVideoAvailable (zoneString)) {
			// The reward outcome arrives later through OnV4VCResult.
			AdColony.ShowV4VC (false, zoneString);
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
					ShowRewardVideo ();
					isWait = false;
				}
			}
		}
	}

	public void OnV4VCResult(bool success, string currencyName, int currencyAwarded) {
		if (onV4VCResult != null) {
			onV4VCResult (success, currencyName, currencyAwarded);
		}
	}

	public void OnVideoStarted() {
		if (onVideoStarted != null) {
			onVideoStarted ();
		}
	}
}
