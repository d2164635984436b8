// Stand-in for the Chartboost ad network: it caches what it is asked to (per location), logs it, and shows nothing.
// A video is on screen only when SetShowingVideo says so: a test's call, or the host's typed command
// `Chartboost.SetShowingVideo true|false` (the host's way to say the ad network put a video on screen or took it off).
using System.Collections.Generic;

namespace ChartboostSDK
{
	/// <summary>Where in the game an ad would be shown.</summary>
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private string name;

		private CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		private static List<CBLocation> interstitials = new List<CBLocation>();
		private static List<CBLocation> rewardedVideos = new List<CBLocation>();
		private static bool showingVideo;

		public static void cacheInterstitial(CBLocation location)
		{
			if (!interstitials.Contains(location))
			{
				interstitials.Add(location);
			}
			UnityEngine.Debug.Log("[Chartboost] Interstitial cached at " + location + ".");
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (!rewardedVideos.Contains(location))
			{
				rewardedVideos.Add(location);
			}
			UnityEngine.Debug.Log("[Chartboost] Rewarded video cached at " + location + ".");
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return interstitials.Contains(location);
		}

		/// <summary>Whether an ad video is on screen: false unless a test or the host set it.</summary>
		public static bool isShowingVideo()
		{
			return showingVideo;
		}

		/// <summary>Says a video is (or is no longer) on screen; called by tests and by the host's typed command, never by the game.</summary>
		public static void SetShowingVideo(bool showing)
		{
			showingVideo = showing;
		}

		/// <summary>TEST-ONLY: forgets what was cached and takes any video off screen.</summary>
		public static void ResetForTests()
		{
			interstitials.Clear();
			rewardedVideos.Clear();
			showingVideo = false;
		}
	}
}
