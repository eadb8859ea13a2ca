public static class SocialGlobalVar {
	// Ad keys: blank placeholders, the real keys can't be had
	public static string heyZapID = "";
	public static string androidAppToken = "";
	public static string androidAppSecret = "";
	public static string UnityAdGameID = "";

	// Interstitial shares, adding up to 100
	public static int CB_Prob = 25;
	public static int PH_Prob = 25;
	public static int HZ_Prob = 25;
	public static int UA_Prob = 25;

	// Rewarded video shares, adding up to 100
	public static int CB_Rewarded_Prob = 34;
	public static int HZ_Rewarded_Prob = 33;
	public static int UA_Rewarded_Prob = 33;

	// More games: PlayHaven's share, Chartboost has the rest
	public static int PH_Prob_MENU = 50;

	public static int SecBetweenAds = 30;

	// Flags
	public static bool isPRO = false;
	public static bool blockNextAd = false;
	public static bool hasRewardedThisRound = false;
}
