// Stand-in for the ConsoliAds ad service: it prints the ads and banners it would show, plays a
// rewarded video to its end at once, and shows nothing more once ads are removed.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdCompletedEvent;

	/// <summary>A video is available unless a test says otherwise.</summary>
	public bool videoAvailable = true;

	public bool IsRewardedVideoAvailable(int sceneIndex)
	{
		return videoAvailable;
	}

	internal static void RewardedVideoCompleted()
	{
		onRewardedVideoAdCompletedEvent?.Invoke();
	}
}

public static class ConsoliGSSUtills
{
	static bool adsRemoved => PlayerPrefs.GetInt("RemoveAds", 0) == 1;

	public static void showAd(int sceneIndex)
	{
		if (!adsRemoved) Debug.Log("Ad shown (" + sceneIndex + ")");
	}

	public static void showBanner()
	{
		if (!adsRemoved) Debug.Log("Banner shown");
	}

	public static void hideBanner() => Debug.Log("Banner hidden");

	public static void showExitAd()
	{
		if (!adsRemoved) Debug.Log("Exit ad shown");
	}

	public static void showRewardedVideo()
	{
		if (!ConsoliAds.Instance.videoAvailable)
		{
			Debug.Log("No rewarded video");
			return;
		}
		Debug.Log("Rewarded video played to its end");
		ConsoliAds.RewardedVideoCompleted();
	}

	public static void logScreen(string screen) => Debug.Log("Screen: " + screen);
	public static void sendFeedbackEmail() => Debug.Log("Feedback email");
	public static void openRateApp() => Debug.Log("Rate app");

	/// <summary>Remembers, as the service does, that ads are removed for good.</summary>
	public static void removeAds()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		Debug.Log("Ads removed");
	}
}
