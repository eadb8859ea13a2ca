// Stand-in for the Chartboost SDK (ChartboostSDK), an ad network, not rebuilt: a request to show
// answers at once with the display event, then the dismiss one; with noFill set, the failure event.
// A rewarded video also sends its complete event before the dismiss one, unless skipped is set.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost
	{
		// no ad to give: off unless a test sets it
		public static bool noFill;
		// the player skips the video: off unless a test sets it
		public static bool skipped;

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissInterstitial, didClickInterstitial, didDismissMoreApps, didDismissRewardedVideo;
		public static event Action<CBLocation> didDisplayMoreApps, didDisplayInterstitial, didDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		/// <summary>
		/// Empty here, so nothing is cached; the Chartboost SDK would fetch an ad in advance.
		/// </summary>
		public static void cacheInterstitial(CBLocation location) { }
		public static void showInterstitial(CBLocation location) { Show(location, didDisplayInterstitial, didDismissInterstitial, didFailToLoadInterstitial); }
		public static void showRewardedVideo(CBLocation location)
		{
			Show(location, didDisplayRewardedVideo, delegate(CBLocation shown) {
				if (!skipped && didCompleteRewardedVideo != null) didCompleteRewardedVideo(shown, 1);
				if (didDismissRewardedVideo != null) didDismissRewardedVideo(shown);
			}, didFailToLoadRewardedVideo);
		}
		public static void showMoreApps(CBLocation location) { Show(location, didDisplayMoreApps, didDismissMoreApps, didFailToLoadMoreApps); }

		static void Show(CBLocation location, Action<CBLocation> display, Action<CBLocation> dismiss, Action<CBLocation, CBImpressionError> fail)
		{
			if (noFill)
			{
				if (fail != null) fail(location, CBImpressionError.NoAdFound);
				return;
			}
			if (display != null) display(location);
			if (dismiss != null) dismiss(location);
		}
	}
}
