// Stand-in for the PlayHaven SDK (Playhaven, PlayhavenManager), an ad network, not rebuilt: a content
// request answers at once with contentDismissedEvent; with noFill set, contentRequestFailedEvent.
using System;

public static class Playhaven
{
	// no ad to give: off unless a test sets it
	public static bool noFill;

	/// <summary>
	/// Ignores token and secret, which PlayHaven's init would use.
	/// </summary>
	public static void init(string token, string secret) { }
	public static void requestAppOpen() { }
	public static void preloadContentRequest(string placement) { }
	public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool rewards, object options) { PlayhavenManager.Answer(placement); }
}

public static class PlayhavenManager
{
	public static event Action<string, string> contentRequestFailedEvent, contentDismissedEvent;

	internal static void Answer(string placement)
	{
		Action<string, string> answer = Playhaven.noFill ? contentRequestFailedEvent : contentDismissedEvent;
		if (answer != null) answer(placement, Playhaven.noFill ? "no fill" : null);
	}
}
