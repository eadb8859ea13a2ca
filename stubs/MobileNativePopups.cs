// Stand-in for Mobile Native Popups (MNP, MobileNativeMessage), the device's own dialogs:
// each is written to the console as a person would see it.
using System;

public static class MNP
{
	static bool preloaderShown;

	public static void ShowPreloader(string title, string message)
	{
		if (!preloaderShown) Console.WriteLine("[" + title + ": " + message + "]");
		preloaderShown = true;
	}

	public static void HidePreloader()
	{
		if (preloaderShown) Console.WriteLine("[preloader closed]");
		preloaderShown = false;
	}
}

public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message) { Console.WriteLine("[" + title + " " + message + " OK]"); }
}
