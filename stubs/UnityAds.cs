// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad network, not rebuilt: Show answers at once
// with ShowResult.Finished, or Skipped with skipped set; with noFill set, isReady() is false.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// no ad to give: off unless a test sets it
		public static bool noFill;
		// the player skips the video: off unless a test sets it
		public static bool skipped;
		public static bool allowPrecache;

		/// <summary>
		/// Always true here; Unity Ads says false where unsupported.
		/// </summary>
		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) { }
		public static bool isReady() { return !noFill; }

		public static void Show(string zoneId, ShowOptions options)
		{
			if (options.resultCallback != null) options.resultCallback(skipped ? ShowResult.Skipped : ShowResult.Finished);
		}
	}
}
