/*
 * Moves the swinging rope that carries one penguin and releases it. C_Sway moves the rope from
 * side to side and waits while C_DropPenguin releases the attached penguin, lifts, creates a new
 * penguin at a random x and bobs back down. The droppingPenguin flag links the two: DropPenguin
 * ignores calls while it is set, and C_Sway pauses on it. Each released penguin reports landing
 * through OnHitPenguin, which adds to the score and counts down to heart and cloud spawns.
 * StartGame creates the lists and has to run before the other calls, and SetLevel sets the swing
 * strength.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Rope : MonoBehaviour {

	[SerializeField]
	private Crane crane;

	const float xDest = 450;
	/// <summary>
	/// Speed is added to localPosition each frame with no deltaTime, so maxDescendSpeed is in units
	/// per frame.
	/// </summary>
	const float descendAcc = 60;
	const float maxDescendSpeed = 50;

	[SerializeField]
	private tk2dTextMesh scoreLabel;
	public int score = 0;
	
	const int scoreFor2Bombs = 15;
	/// <summary>
	/// Used in SetLevel as the level at which swing strength stops rising.
	/// </summary>
	const int scoreFor3Bombs = 40;
	const int scoreForIntervalDrop1 = 30;
	const int scoreForIntervalDrop2 = 50;
	const int scoreForIntervalDrop3 = 70;
	
	const int initialBombInterval = 8;
	/// <summary>
	/// The first heart comes after 8 hits, then after 9, 10 and so on, because heartMax grows by
	/// one after each heart.
	/// </summary>
	const int initialHeartInterval = 8;
	const float initialCloudInterval = 7f;
	
	[SerializeField]
	private GameObject penguinPrefab;
	private Penguin attachedPenguin;
	
	float acc;
	float maxSpeed;
	
	[SerializeField]
	private GameObject bombPrefab;
	List<GameObject> bombs;
	int bombMax;
	int penguinLeftToBomb;
	
	[SerializeField]
	private GameObject heartPrefab;
	List<GameObject> hearts;
	int heartMax;
	int penguinLeftToHeart;
	
	float cloudMax;
	int penguinLeftToCloud;
	
	[SerializeField]
	private Penguin firstPenguin;
	List<Penguin> newPenguins;
	
	/// <summary>
	/// Lowered by 0.001 for each penguin created, so each new penguin gets a slightly smaller z
	/// than the one before.
	/// </summary>
	float zCreatePos = 1;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Destroys any old hearts and resets the counters. penguinLeftToCloud is set to 1, so the
	/// first hit spawns a cloud. C_Sway is started by name so that StopGame can stop it.
	/// </summary>
	public void StartGame()
	{
		Debug.Log("STARTGAME");
		zCreatePos = 0;
		
		if (hearts != null) {
			for (int i = 0; i < hearts.Count; i++) {
				Destroy (hearts[i].gameObject);
			}
		}
		hearts = new List<GameObject>();
		heartMax = initialHeartInterval;
		penguinLeftToHeart = heartMax;
		
		cloudMax = initialCloudInterval;
		penguinLeftToCloud = 1;
		
		newPenguins = new List<Penguin>();
		StartCoroutine("C_Sway");
		DropPenguin();
		
		score = 0;
		scoreLabel.text = "0";
	}
	
	int currLevel = 0;
	/// <summary>
	/// Below level 40, for example at level 10, acc = 2000 + 10·200 = 4000 and maxSpeed = 500 +
	/// 10·80 = 1300. From 40 up, both keep their last values. Until SetLevel is called both are 0
	/// and the rope does not move.
	/// </summary>
	public void SetLevel(int level)
	{
		if (level < scoreFor3Bombs)
		{
			acc = 2000 + level * 200;
			maxSpeed = 500 + level * 80;
		}
		currLevel = level;
		Debug.Log("LEVEL " + level);
	}
	
	public List<Penguin> getNewPenguinList()
	{
		return newPenguins;
	}
	
	public Penguin getFirstPenguin()
	{
		return firstPenguin;
	}
	
	bool droppingPenguin = false;
	public bool canDropPenguin()
	{
		return !droppingPenguin;
	}
	
	bool movingRight = true;
	float speedX = 0;
	
	public void DropPenguin()
	{
		if (!droppingPenguin)
		{
			StartCoroutine("C_DropPenguin");
		}
	}
	
	public void StopGame()
	{
		StopCoroutine("C_Sway");
	}
	
	/// <summary>
	/// Speed builds toward the current direction and is clamped to ±maxSpeed. Past ±xDest it is
	/// divided by 15 and the direction flips, so the rope coasts a little past the bound before
	/// turning; 1300 becomes about 86.7.
	/// </summary>
	IEnumerator C_Sway()
	{
		droppingPenguin = false;
		Vector3 targetPosition = new Vector3(xDest, transform.position.y, transform.position.z);
		while (true)
		{
			speedX += (movingRight ? 1 : -1) * Time.deltaTime * acc;
			if (speedX > maxSpeed) speedX = maxSpeed;
			if (speedX < -maxSpeed) speedX = -maxSpeed;
			transform.position += new Vector3(speedX * Time.deltaTime, 0, 0);
			
			if ((movingRight && transform.position.x > targetPosition.x) || (!movingRight && transform.position.x < -targetPosition.x))
			{
				speedX /= 15;
				movingRight = !movingRight;
			}
			
			yield return null;
			
			// while Droppng Penguin -> pause
			while (droppingPenguin) yield return null;
		}
	}
	
	void OnHitPenguin()
	{
		SoundManager.Instance.PlaySound("boing", 0.4f);
		SoundManager.Instance.PlaySound("coin", 0.6f);

		
		score += 1;
		scoreLabel.text = score.ToString();
		
		// More hearts!
		penguinLeftToHeart--;
		if (penguinLeftToHeart <= 0) {
			CreateHeart ();
			penguinLeftToHeart = heartMax;
			heartMax++;
		}
		
		// More clouds (make stage harder)
		penguinLeftToCloud--;
		if (penguinLeftToCloud <= 0) {
			// Cloud arguments grow with level within clamps. Level 10 gives 0.5 and about 0.33;
			// level 30 gives 1.5 and 1.0. The last flag turns on above level 30.
			GameController.Instance.CreateCloud (Mathf.Min (1.5f, Mathf.Max(0.5f, currLevel / 20f)), Mathf.Min(1f, Mathf.Max(0.3f, currLevel / 30f)), currLevel > scoreForIntervalDrop1);
			// The cast truncates, so after the first cloud cloudMax is 6.985 and the next interval
			// is 6.
			penguinLeftToCloud = (int)cloudMax;
			if (cloudMax > 2) {
				cloudMax -= 0.015f;
			}
		}
	}
	
	void CreateHeart()
	{
		GameObject heart = GameObject.Instantiate(heartPrefab) as GameObject;
		// Spawns 1500 units above the camera at a random x from -570 to 569.
		heart.transform.position = GameCamera.Instance.transform.position + new Vector3(UnityEngine.Random.Range(-570, 570), 1500, 100);
		hearts.Add (heart);
	}
	
	void CreateBomb()
	{
		GameObject bomb = GameObject.Instantiate(bombPrefab) as GameObject;
		bomb.transform.position = GameCamera.Instance.transform.position + new Vector3(UnityEngine.Random.Range(-570, 570), 1500, 100);
		bombs.Add (bomb);
	}
	
	/// <summary>
	/// Opens the crane and releases the penguin with the rope's current horizontal speed. It then
	/// rises for half a second, creates the next penguin and jumps to a random x. The rope bobs
	/// around its original height, flipping and dividing speed by 3 at each crossing. The
	/// post-increment check breaks on the sixth crossing, and only then is droppingPenguin cleared
	/// so swaying resumes.
	/// </summary>
	IEnumerator C_DropPenguin()
	{
		StartCoroutine(crane.OpenUp());
		droppingPenguin = true;
		if (attachedPenguin != null) {
			attachedPenguin.Drop(speedX);
			attachedPenguin.onHitPenguin += OnHitPenguin;
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(crane.Close());
		
		Vector3 orgPosition = transform.localPosition;
		
		// UP
		float sec = 0;
		while (sec < 0.5f)
		{
			float up = Time.deltaTime * -900;
			transform.localPosition -= new Vector3(0, up, 0);
			yield return null;
			sec += Time.deltaTime;
		}
		
		CreatePenguin();
		
		crane.CloseToPenguin();
		
		// DOWN
		float xNewPos = UnityEngine.Random.Range(-xDest, xDest);
		Vector3 targetPosition = new Vector3(xNewPos, orgPosition.y, orgPosition.z);
		transform.localPosition = new Vector3(xNewPos, transform.localPosition.y, transform.localPosition.z);
		bool moveDown = true;
		float speedY = 0;
		int swingNum = 0;
		while (true)
		{	
			speedY += (moveDown ? -1 : 1) * Time.deltaTime * descendAcc;
			if (speedY > maxDescendSpeed) speedY = maxDescendSpeed;
			if (speedY < -maxDescendSpeed) speedY = -maxDescendSpeed;
			transform.localPosition += new Vector3(0, speedY, 0);
			
			if ((!moveDown && transform.localPosition.y > targetPosition.y) || (moveDown && transform.localPosition.y < targetPosition.y))
			{
				speedY /= 3;
				moveDown = !moveDown;
				if (swingNum++ > 4)
					break;
			}
			yield return null;
		}
		
		droppingPenguin = false;
	}
	
	public void GameEnds()
	{
		GameCamera.Instance.ShiftToPenguin(null);
	
		foreach (Penguin penguin in newPenguins) {
			if (penguin != null) {
				StartCoroutine(penguin.BounceOff(true));
			}
		}
	}
	
	void CreatePenguin()
	{
		GameObject newPenguin = GameObject.Instantiate(penguinPrefab) as GameObject;
		attachedPenguin = newPenguin.GetComponent<Penguin>();
		
		// Hide buttom
		zCreatePos -= 0.001f;
		attachedPenguin.AttachToRope(transform, zCreatePos);
		newPenguins.Add(attachedPenguin);
		
		// Keeps at most 20 penguins; the oldest is destroyed if it still exists and is then
		// removed from the list.
		if (newPenguins.Count > 20)
		{
			Penguin oldPenguin = newPenguins[0];
			if (oldPenguin != null)
			{
				Destroy(oldPenguin.gameObject);
			}
			newPenguins.Remove(newPenguins[0]);
		}
	}
}
