// Each part of the game played through the example's scene, frame by frame, as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests {
	GameScene scene;
	StringWriter console = new StringWriter();

	/// <summary>
	/// Static ad flags and stub switches outlive each test object, so each test resets them before
	/// building a new scene; Load must come after, so Awake and the first unpause see the reset
	/// values. Console output is captured so tests can check the native popups written there.
	/// </summary>
	public GameTests() {
		SocialGlobalVar.SecBetweenAds = 30;
		SocialGlobalVar.isPRO = SocialGlobalVar.blockNextAd = SocialGlobalVar.hasRewardedThisRound = false;
		Chartboost.noFill = HeyzapAds.noFill = Playhaven.noFill = Advertisement.noFill = false;
		Chartboost.skipped = HeyzapAds.skipped = Advertisement.skipped = false;
		Console.SetOut(console);
		scene = GameScene.Load();
	}

	/// <summary>
	/// Looks up non-public instance fields only, so a public field name here yields null and
	/// SetValue then throws.
	/// </summary>
	static FieldInfo Field(object owner, string name) {
		return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	static void Frames(float seconds) {
		// Runs seconds × 60 frames with no wall-clock pacing; for example, 2.5 s gives 150 frames,
		// and 0 gives none.
		for (int frame = 0; frame < seconds * 60; frame++) {
			Host.Frame();
		}
	}

	static int Hearts() {
		return HeartContainer.Instance.transform.childCount;
	}

	/// <summary>
	/// The three frames let the round's start settle before a test drops.
	/// </summary>
	void Play() {
		scene.gameController.SendMessage("TryStartGame");
		Frames(3);
	}

	// Taps once the penguin, let go now, would come down that far to the side of the top penguin
	// (it keeps a tenth of the rope's speed for about half a second), then watches it fall.
	void Drop(float from, float to) {
		float lastX = scene.rope.transform.position.x;
		// Up to 6000 frames, 100 seconds of play; if no frame qualifies, the loop ends and the tap
		// still happens.
		for (int frame = 0; frame < 6000; frame++) {
			Host.Frame();
			float x = scene.rope.transform.position.x;
			// The predicted landing spot is the rope's x plus 3.3 frames of its last per-frame
			// move. For example, the rope at 200 moving 5 a frame with the top at 210 gives |200 +
			// 16.5 − 210| = 6.5, inside 0–20.
			float offset = Math.Abs(x + (x - lastX) * 3.3f - scene.TopPenguin().transform.position.x);
			lastX = x;
			if (scene.rope.canDropPenguin() && offset >= from && offset <= to) {
				break;
			}
		}
		Host.Tap();
		// 2.5 s is 150 frames, for the fall and its landing or miss to finish.
		Frames(2.5f);
	}

	[Fact]
	public void PlaySpendsATokenAndStartsARound() {
		// With no tokens, TryStartGame is expected to leave the menu up; one token then starts a
		// round and is spent.
		Field(SocialController.Instance, "tokens").SetValue(SocialController.Instance, 0);
		scene.gameController.SendMessage("TryStartGame");
		Assert.True(scene.playButton.activeSelf);
		Assert.False(GameController.Instance.gamePlaying);

		Field(SocialController.Instance, "tokens").SetValue(SocialController.Instance, 1);
		Play();
		Assert.Equal(0, Field(SocialController.Instance, "tokens").GetValue(SocialController.Instance));
		Assert.False(scene.playButton.activeSelf);
		Assert.True(GameController.Instance.gamePlaying);
		Assert.Single(scene.rope.getNewPenguinList());
		Assert.True(scene.rope.canDropPenguin());
		Assert.Equal(3, Hearts());
	}

	[Fact]
	public void APenguinDroppedOverTheTowerLands() {
		Play();
		float cameraY = GameCamera.Instance.transform.position.y;
		Drop(0, 20);
		Assert.Equal("1", scene.scoreLabel.text);
		Assert.Same(scene.rope.getFirstPenguin(), scene.TopPenguin().penguinBelow);
		// The camera must climb more than 100 units after a landing.
		Assert.True(GameCamera.Instance.transform.position.y > cameraY + 100);
	}

	[Fact]
	public void MissesCostHeartsAndTheLastEndsTheRound() {
		Play();
		Drop(0, 20);
		// Offsets of 300 or more miss the tower; after one landing, each miss takes one of the
		// three hearts.
		Drop(300, 2000);
		Assert.Equal(2, Hearts());
		Drop(300, 2000);
		int logs = Ads.Instance.logs.Count;
		Drop(300, 2000);
		Assert.Equal(0, Hearts());
		Assert.False(GameController.Instance.gamePlaying);
		Assert.Equal(1, SocialController.Instance.bestScore);
		// Only logs written during the last miss are searched for the game-over interstitial.
		Assert.Contains(Ads.Instance.logs.Skip(logs), log => log.Contains("GAMEOVER"));
	}

	[Fact]
	public void APenguinPassingAHeartCollectsIt() {
		Play();
		scene.rope.gameObject.SendMessage("CreateHeart");
		// The spawned heart is moved 250 above the top penguin, in the path of the next drop.
		GameObject heart = ((List<GameObject>)Field(scene.rope, "hearts").GetValue(scene.rope))[0];
		heart.transform.position = scene.TopPenguin().transform.position + new Vector3(0, 250, 0);
		Drop(0, 20);
		Assert.Equal(4, Hearts());
		// Unity's == reports a destroyed object as null, which is how the collected heart shows it
		// is gone.
		Assert.True(heart == null);
	}

	[Fact]
	public void RetryStartsAgainFromTheFirstPenguin() {
		Play();
		Drop(0, 20);
		for (int miss = 0; miss < 3; miss++) {
			Drop(300, 2000);
		}
		// ResetGame returns true here, after a round was lost.
		Assert.True(GameController.Instance.ResetGame());
		Frames(3);
		Assert.True(GameController.Instance.gamePlaying);
		Assert.Equal("0", scene.scoreLabel.text);
		Assert.Equal(3, Hearts());
		Drop(0, 20);
		Assert.Equal("1", scene.scoreLabel.text);
		Assert.Same(scene.rope.getFirstPenguin(), scene.TopPenguin().penguinBelow);
	}

	[Fact]
	public void ARewardedVideoPaysForARound() {
		Field(SocialController.Instance, "tokens").SetValue(SocialController.Instance, 0);
		Frames(2);
		Ads.Instance.ShowRewardedVideo();
		Frames(2);
		Assert.Contains(Ads.Instance.logs, log => log.EndsWith("RewardedAd Closed!"));
		Play();
		Assert.True(GameController.Instance.gamePlaying);

		// a video skipped before its end closes and pays nothing
		Chartboost.skipped = HeyzapAds.skipped = Advertisement.skipped = true;
		int logs = Ads.Instance.logs.Count;
		// Networks are picked by share, so videos are shown until each of the three has logged one
		// since the count taken above. Every one is skipped and must pay nothing.
		while (new[] { "CB", "HZ", "UA" }.Any(network => !Ads.Instance.logs.Skip(logs).Contains("Show Rewarded Videos (" + network + ")"))) {
			Ads.Instance.ShowRewardedVideo();
			Frames(2);
			Assert.False(SocialGlobalVar.hasRewardedThisRound);
		}

		// With every network out of ads, the video request gives up, logs the failure and shows
		// the no-ad dialog.
		Chartboost.noFill = HeyzapAds.noFill = Playhaven.noFill = Advertisement.noFill = true;
		Ads.Instance.ShowRewardedVideo();
		Frames(2);
		Assert.Contains("Failed too many times!", Ads.Instance.logs);
		Assert.Contains("[Sorry! No Ad Found! OK]", console.ToString());
		Assert.False(SocialGlobalVar.hasRewardedThisRound);
	}

	[Fact]
	public void FreeShowsMoreGames() {
		int shown = console.ToString().Length;
		scene.gameController.SendMessage("FreeGame");
		Frames(1);
		Assert.Contains(Ads.Instance.logs, log => log.EndsWith("MoreGames Closed!"));
		// Only output written after the count is compared: the preloader opens and then closes.
		Assert.Equal("[Please Wait: Loading...]\n[preloader closed]", console.ToString().Substring(shown).Trim());
	}

	[Fact]
	public void ComingBackToTheMenuShowsTheLaunchAd() {
		Frames(2);
		int logs = Ads.Instance.logs.Count;
		Host.Pause(true);
		Host.Pause(false);
		Assert.Contains("Launching Launch Ad", Ads.Instance.logs.Skip(logs));
		Assert.Contains(Ads.Instance.logs.Skip(logs), log => log.StartsWith("Showing") && log.EndsWith("(LAUNCH)"));
	}

	[Fact]
	public void InterstitialRules() {
		Frames(2);
		// Two seconds after launch, a game-over interstitial is refused while a menu one is shown.
		Assert.False(Ads.Instance.ShowInterstitial(AdType.GAMEOVER));
		Assert.True(Ads.Instance.ShowInterstitial(AdType.MENU));
		Frames(7);
		// With no spacing between ads, PRO refuses every kind, and blockNextAd refuses only the
		// next request.
		SocialGlobalVar.SecBetweenAds = 0;
		SocialGlobalVar.isPRO = true;
		Assert.False(Ads.Instance.ShowInterstitial(AdType.GAMEOVER));
		Assert.False(Ads.Instance.ShowInterstitial(AdType.LAUNCH));
		SocialGlobalVar.isPRO = false;
		SocialGlobalVar.blockNextAd = true;
		Assert.False(Ads.Instance.ShowInterstitial(AdType.LAUNCH));
		Assert.True(Ads.Instance.ShowInterstitial(AdType.LAUNCH));
		Assert.False(Ads.Instance.ShowInterstitial(AdType.GAMEOVER));
	}

	[Fact]
	public void ALandingTiltedTooFarBouncesOff() {
		Play();
		Drop(100, 120);
		Assert.Equal("0", scene.scoreLabel.text);
		Assert.Equal(2, Hearts());
		Assert.Contains("Tilted too much!", console.ToString());
		// two of its rays on the penguin below: it still bounces off once
		while (!scene.rope.canDropPenguin()) {
			Host.Frame();
		}
		Penguin penguin = (Penguin)Field(scene.rope, "attachedPenguin").GetValue(scene.rope);
		Host.Tap();
		// The horizontal speed is zeroed after the tap, so the penguin falls straight from 68 to
		// the side of the top penguin.
		Field(penguin, "xSpeed").SetValue(penguin, 0f);
		penguin.transform.position = scene.TopPenguin().transform.position + new Vector3(68, 162, 0);
		Frames(2.5f);
		Assert.Equal("0", scene.scoreLabel.text);
		Assert.Equal(1, Hearts());
	}

	[Fact]
	public void LandingsBringAHeartAndClouds() {
		Play();
		List<GameObject> hearts = (List<GameObject>)Field(scene.rope, "hearts").GetValue(scene.rope);
		List<GameObject> clouds = (List<GameObject>)Field(GameController.Instance, "cloudList").GetValue(GameController.Instance);
		for (int landing = 1; landing <= 8; landing++) {
			// OnHitPenguin is sent directly, with no fall. Clouds and hearts stay at 1 and 0 until
			// the eighth landing.
			scene.rope.gameObject.SendMessage("OnHitPenguin");
			Assert.Equal(landing < 8 ? 1 : 2, clouds.Count);
			Assert.Equal(landing < 8 ? 0 : 1, hearts.Count);
		}
		Assert.Equal("8", scene.scoreLabel.text);
	}
}
