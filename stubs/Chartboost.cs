// Stand-in for the Chartboost SDK (ChartboostSDK), an ad network, not rebuilt: a request to show
// answers at once with the display event, then the dismiss one; with noFill set, the failure event.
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

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissInterstitial, didClickInterstitial, didDismissMoreApps, didDismissRewardedVideo;
		public static event Action<CBLocation> didDisplayMoreApps, didDisplayInterstitial, didDisplayRewardedVideo;

		public static void cacheInterstitial(CBLocation location) { }
		public static void showInterstitial(CBLocation location) { Show(location, didDisplayInterstitial, didDismissInterstitial, didFailToLoadInterstitial); }
		public static void showRewardedVideo(CBLocation location) { Show(location, didDisplayRewardedVideo, didDismissRewardedVideo, didFailToLoadRewardedVideo); }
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
