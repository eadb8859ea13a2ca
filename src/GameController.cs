/*
 * Runs the game flow as a singleton. StartGame clears old clouds and snow, spawns ten snowflakes,
 * hides the menu and starts the rope at level 0. During play, each click the rope accepts drops a
 * penguin and raises the level. OnGameOver reports the rope's score once and stops the rope.
 * ResetGame spends a token, destroys the dropped penguins, points the camera back at the first
 * penguin, and restarts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	private static GameController instance;
	public static GameController Instance { get { return instance; } }

	[SerializeField] GameObject logo;
	[SerializeField] GameObject playButton;
	[SerializeField] GameObject freeButton;
	[SerializeField] GameObject scoreButton;
	[SerializeField] GameObject credits;
	[SerializeField] GameObject instruction;
	public Transform top;
	public Transform bottom;
	[SerializeField] GameObject snowFlakeGO;
	List<GameObject> snowList;
	[SerializeField] GameObject cloudGO;
	List<GameObject> cloudList;
	[SerializeField] Rope rope;
	bool splashScreen = true;
	bool gameOver = false;
	int level = 0;
	public bool gamePlaying = false;
	bool startedAd = false;

	// Use this for initialization
	void Awake () {
		instance = this;
		scoreButton.SetActive (false);
		HideInstruction ();
		rope.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// Clicks are ignored on the splash screen, after game over, or while the rope refuses a
		// drop.
		if (!gameOver && !splashScreen && Input.GetMouseButtonDown(0) && rope.canDropPenguin()) {
			rope.DropPenguin();
			// Pre-increment means the first drop sets level 1, since StartGame sets 0.
			rope.SetLevel(++level);
		}
	}

	public void HideInstruction() {
		instruction.SetActive (false);
	}

	public void OnGameOver() {
		// The flag makes later calls do nothing until ResetGame clears it.
		if (!gameOver) {
			gamePlaying = false;
			rope.GameEnds();
			SocialController.Instance.GameOver(rope.score);
			rope.StopGame ();
			gameOver = true;
			scoreButton.SetActive (false);
		}
	}

	public void CreateSnowFlake() {
		var newSnow = Instantiate (snowFlakeGO, rope.transform.position + new Vector3(0,200,0), Quaternion.identity)as GameObject;
		// snowList is created in StartGame, which must run before this.
		snowList.Add (newSnow);
	}

	public void CreateCloud(float scale, float alpha, bool isDark) {
		var newCloud = Instantiate (cloudGO, rope.transform.position, Quaternion.identity)as GameObject;
		// The cloud is placed at x 0 and z 0, at the rope's height.
		newCloud.transform.position = new Vector3(0, rope.transform.position.y, 0);
		cloudList.Add (newCloud);
		newCloud.GetComponent<Cloud>().Initialise(scale, alpha, isDark);
	}

	private void StartGame() {
		gamePlaying = true;
		instruction.SetActive (true);
		SocialController.Instance.PlayGame ();
		if (cloudList != null) {
			foreach(var thisCloud in cloudList) {
				// Unity's equality treats destroyed objects as null, so clouds already destroyed
				// elsewhere are skipped.
				if (thisCloud != null) {
					Destroy(thisCloud);
				}
			}
		}
		cloudList = new List<GameObject> ();
		if (snowList != null) {
			foreach (var thisSnow in snowList) {
				Destroy (thisSnow);
			}
		}
		snowList = new List<GameObject>();
		for (int snowIndex = 0; snowIndex < 10; snowIndex++) {
			CreateSnowFlake();
		}
		logo.SetActive (false);
		credits.SetActive (false);
		playButton.SetActive (false);
		freeButton.SetActive (false);
		splashScreen = false;
		scoreButton.SetActive (true);
		level = 0;
		rope.gameObject.SetActive (true);
		rope.SetLevel (level);
		rope.StartGame();
		HeartContainer.Instance.Initialise ();
	}

	void TryStartGame() {
		// The game starts only if a token was spent.
		if (SocialController.Instance.SpendToken ()) {
			StartGame();
		}
	}

	void FreeGame() {
		Ads.Instance.ShowMoreGames ();
	}

	public bool ResetGame() {
		if (SocialController.Instance.SpendToken()) {
			var penguins = rope.getNewPenguinList();
			foreach (var penguin in penguins) {
				if (penguin != null) {
					Destroy (penguin.gameObject);
				}
			}
			GameCamera.Instance.ShiftToPenguin(rope.getFirstPenguin());
			rope.getFirstPenguin().isNotTop = false;
			Tilter.Instance.RemovePenguins();
			StartGame();
			gameOver = false;
			return true;
		} else {
			// Without a token nothing is destroyed or restarted.
			return false;
		}
	}
}
