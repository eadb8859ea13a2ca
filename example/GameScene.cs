// The game's scene, as Unity's editor would hold it, built in code: the objects that the scripts
// expect, with their components, tags, layers and [SerializeField] references. Art and sounds are blank.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class GameScene {
	public GameObject gameController;
	public GameObject playButton;
	public Rope rope;
	public tk2dTextMesh scoreLabel;

	// Builds the scene and starts it as a device does: Awake, then OnApplicationPause(false); Start comes with the first frame.
	public static GameScene Load() {
		GameScene scene = new GameScene();
		Penguin firstPenguin = MakePenguin("First Penguin");
		GameObject camera = Make("Camera", null, 0, 350);
		Add<GameCamera>(camera, "attachedPenguin", firstPenguin);

		GameObject rope = Make("Rope", camera.transform, 0, 650);
		GameObject crane = Make("Crane", rope.transform, 0, -450);
		Add<Crane>(crane, "leftClaw", Make("Left Claw", crane.transform, -60, 0).transform, "rightClaw", Make("Right Claw", crane.transform, 60, 0).transform);
		GameObject scoreButton = Make("Score", camera.transform, 0, 900);
		scene.scoreLabel = Add<tk2dTextMesh>(scoreButton);
		GameObject heart = Prefab<Heart>("Heart");
		heart.tag = "Heart";
		heart.layer = 9;
		Add<Collider2D>(heart, "size", new Vector2(100, 100));
		scene.rope = Add<Rope>(rope, "crane", crane.GetComponent<Crane>(), "scoreLabel", scene.scoreLabel,
			"penguinPrefab", MakePenguin("Penguin").gameObject, "heartPrefab", heart, "firstPenguin", firstPenguin);
		Add<HeartContainer>(Make("Heart Container", camera.transform, 500, 950), "heartPrefab", Sprite("Heart Icon"));

		scene.gameController = new GameObject("Game Controller");
		scene.playButton = Make("Play Button", camera.transform, 0, 0);
		Add<GameController>(scene.gameController, "logo", Make("Logo", camera.transform, 0, 500), "playButton", scene.playButton,
			"freeButton", Make("Free Button", camera.transform, 0, -200), "scoreButton", scoreButton, "credits", Make("Credits", camera.transform, 0, -800),
			"instruction", Make("Instruction", camera.transform, 0, 300), "top", Make("Top", camera.transform, 0, 1065).transform,
			"bottom", Make("Bottom", camera.transform, 0, -1065).transform, "snowFlakeGO", Add<Snowflake>(Sprite("Snowflake")).gameObject,
			"cloudGO", Prefab<Cloud>("Cloud"), "rope", scene.rope);

		GameObject blood = new GameObject("Blood Manager");
		Add<BloodManager>(blood, "bloodParticles", Prefab<SnowballParticle>("Snowball"), "feather", Prefab<Feather>("Feather"));
		GameObject social = new GameObject("Social Controller");
		Add<SocialController>(social, "tokens", 5);
		GameObject sound = new GameObject("Sound Manager");
		Add<AudioSource>(sound);
		Add<SoundManager>(sound, "clips", new[] { "boing", "coin", "fail", "heart" }.Select(name => new AudioClip { name = name }).ToArray());
		GameObject tilter = new GameObject("Tilter");
		Add<Tilter>(tilter);
		GameObject ads = new GameObject("Ads");
		Add<Ads>(ads);

		Host.Load(firstPenguin.gameObject, camera, scene.gameController, blood, social, sound, tilter, ads);
		Host.Pause(false);
		return scene;
	}

	// The penguin on top of the tower: the last one that landed, else the first.
	public Penguin TopPenguin() {
		Penguin top = rope.getFirstPenguin();
		List<Penguin> penguins = rope.getNewPenguinList();
		if (penguins != null) {
			foreach (Penguin penguin in penguins) {
				if (penguin != null && penguin.penguinBelow != null) {
					top = penguin;
				}
			}
		}
		return top;
	}

	// One line of what the screen shows.
	public string Status() {
		string round = playButton.activeSelf ? "menu" : GameController.Instance.gamePlaying ? "playing" : "over, best " + SocialController.Instance.bestScore;
		return "score " + scoreLabel.text + " | hearts " + HeartContainer.Instance.transform.childCount + " | " + round
			+ " | rope x " + rope.transform.position.x.ToString("F0") + " | top x " + TopPenguin().transform.position.x.ToString("F0");
	}

	static GameObject Make(string name, Transform parent, float x, float y) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	// A root with Penguin at its feet, and its child 0 with the collider and sprite.
	static Penguin MakePenguin(string name) {
		GameObject penguin = new GameObject(name);
		GameObject body = Make("Body", penguin.transform, 0, 80);
		body.tag = "Penguin";
		body.layer = 8;
		Add<PolygonCollider2D>(body, "size", new Vector2(140, 160));
		Add<tk2dSprite>(body);
		return Add<Penguin>(penguin);
	}

	static GameObject Sprite(string name) {
		GameObject sprite = new GameObject(name);
		Add<tk2dSprite>(sprite);
		return sprite;
	}

	// A sprite with a script that draws through it.
	static GameObject Prefab<T>(string name) where T : Component {
		GameObject prefab = Sprite(name);
		Add<T>(prefab, "sprite", prefab.GetComponent<tk2dSprite>());
		return prefab;
	}

	// Adds a component and sets its fields by name, as Unity's serializer does.
	public static T Add<T>(GameObject owner, params object[] fields) where T : Component {
		T component = owner.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) {
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
		}
		return component;
	}
}
