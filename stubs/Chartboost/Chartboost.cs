// Stand-in for the Chartboost rewarded-video plug-in: no ad service here. A cached video is
// available; showing it plays it to the end and raises didCompleteRewardedVideo.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		static bool cached;

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheRewardedVideo (CBLocation location)
		{
			cached = true;
		}

		public static bool hasRewardedVideo (CBLocation location)
		{
			return cached;
		}

		public static void showRewardedVideo (CBLocation location)
		{
			if (!cached)
				return;
			cached = false;
			UnityEngine.Debug.Log ("Rewarded video played");
			didCompleteRewardedVideo?.Invoke (location, 1);
		}
	}
}
