// Plays the game from typed commands, one a line, doing Unity's part: the scene, frames of 1/60 s
// paced to the clock, taps and pauses. After each command it prints what the screen shows.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program {
	const string Help = "commands: play, free, retry, video, tap, wait S, pause, resume, quit (an empty line looks)";
	static bool paused;

	public static void Main() {
		GameScene scene = GameScene.Load();
		int logsShown = 0;
		Console.WriteLine(Help);
		for (string line = ""; line != null && line.Trim() != "quit"; line = Console.ReadLine()) {
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			float seconds = 0;
			if (command == "play") {
				scene.gameController.SendMessage("TryStartGame");
			} else if (command == "free") {
				scene.gameController.SendMessage("FreeGame");
			} else if (command == "retry") {
				GameController.Instance.ResetGame();
			} else if (command == "video") {
				Ads.Instance.ShowRewardedVideo();
			} else if (command == "tap") {
				Host.Tap();
			} else if (command == "pause" || command == "resume") {
				paused = command == "pause";
				Host.Pause(paused);
			} else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			} else if (command != "") {
				Console.WriteLine(Help);
				continue;
			}
			Play(Math.Max(1, (int)Math.Round(seconds * 60)));
			Console.WriteLine(scene.Status());
			for (; logsShown < Ads.Instance.logs.Count; logsShown++) {
				Console.WriteLine("ads: " + Ads.Instance.logs[logsShown]);
			}
		}
	}

	// Frames of 1/60 s, paced to the clock; while the app is away, only the clock goes on.
	static void Play(int frames) {
		Stopwatch clock = Stopwatch.StartNew();
		for (int frame = 1; frame <= frames; frame++) {
			if (!paused) {
				Host.Frame();
			}
			int ahead = (int)(frame * 1000 / 60.0 - clock.ElapsedMilliseconds);
			if (ahead > 0) {
				Thread.Sleep(ahead);
			}
		}
	}
}
