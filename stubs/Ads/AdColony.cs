// Stand-in for the AdColony SDK: every configured zone has a video, and showing one plays it at once.
using System.Collections.Generic;

/// <summary>
/// A shown video starts and finishes at once; a V4VC video then reports a successful reward.
/// </summary>
public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_shown);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zone_id);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
	public static V4VCResultDelegate OnV4VCResult;

	static readonly HashSet<string> zones = new HashSet<string>();

	public static void Configure(string app_version, string app_id, string[] zone_ids)
	{
		zones.UnionWith(zone_ids);
	}

	public static bool IsVideoAvailable(string zone_id)
	{
		return zones.Contains(zone_id);
	}

	public static void ShowVideoAd(string zone_id)
	{
		Play();
	}

	public static void ShowV4VC(bool popup, string zone_id)
	{
		Play();
		if (OnV4VCResult != null) OnV4VCResult(true, string.Empty, 0);
	}

	static void Play()
	{
		if (OnVideoStarted != null) OnVideoStarted();
		if (OnVideoFinished != null) OnVideoFinished(true);
	}
}
