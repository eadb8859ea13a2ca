/*
 * Keeps the best score and a token count, and passes game events to Ads. PlayGame caches a
 * game-over interstitial; GameOver raises bestScore if it was beaten, then shows one. Instance
 * stays null until Awake has run.
 */
using UnityEngine;

public class SocialController : MonoBehaviour {
	private static SocialController instance;
	public static SocialController Instance { get { return instance; } }

	[SerializeField] private int tokens;
	public int bestScore = 0;

	void Awake() {
		instance = this;
	}

	// A rewarded video watched pays for one round before a token does
	public bool SpendToken() {
		if (SocialGlobalVar.hasRewardedThisRound) {
			SocialGlobalVar.hasRewardedThisRound = false;
			return true;
		}
		if (tokens > 0) {
			tokens--;
			return true;
		}
		return false;
	}

	public void PlayGame() {
		Ads.Instance.CacheRandomInterstitial(AdType.GAMEOVER);
	}

	public void GameOver(int score) {
		if (score > bestScore) {
			bestScore = score;
		}
		Ads.Instance.ShowInterstitial(AdType.GAMEOVER);
	}
}
