// Stand-in for the Heyzap SDK (HeyzapAds, HZInterstitialAd, HZIncentivizedAd), an ad network, not rebuilt:
// show() answers at once, the listener hears "show" then "hide"; with noFill set, "failed". Before "hide",
// an incentivized ad's listener hears "incentivized_result_complete", unless skipped is set.
public static class HeyzapAds
{
	public const int DISABLE_MEDIATION = 1;
	public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 2;

	// no ad to give: off unless a test sets it
	public static bool noFill;
	// the player skips the video: off unless a test sets it
	public static bool skipped;

	/// <summary>
	/// Ignores the publisher id and options, which Heyzap would start with.
	/// </summary>
	public static void start(string publisherId, int options) { }
}

// one listener for each kind of ad
public class HZAd<TKind>
{
	public delegate void AdDisplayListener(string adState, string adTag);

	static AdDisplayListener listener;

	public static void setDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
	public static void fetch() { }

	public static void show()
	{
		if (listener == null) return;
		if (HeyzapAds.noFill)
		{
			listener("failed", "default");
			return;
		}
		listener("show", "default");
		if (typeof(TKind) == typeof(HZIncentivizedAd) && !HeyzapAds.skipped) listener("incentivized_result_complete", "default");
		listener("hide", "default");
	}
}

public class HZInterstitialAd : HZAd<HZInterstitialAd> { }
public class HZIncentivizedAd : HZAd<HZIncentivizedAd> { }
