/*
 * Moves a sprite down the screen, spinning and swaying about its spawn x. Init places it above
 * GameController's top marker with random size and speeds, and Update re-runs Init once it drops
 * 100 units below the bottom marker, so the flake is reused.
 */
using UnityEngine;

public class Snowflake : MonoBehaviour {
	private tk2dSprite sprite;
	
	[SerializeField]
	private tk2dSprite backColor;
	
	float rotSpeed;
	float ySpeed;
	float alphaSpeed;
	
	float deg = 0;
	float alpha;
	
	Vector3 orgPosition;
	Vector3 targetPosition;
	float speedX;
	float acc;
	
	/// <summary>
	/// Sway direction; it flips each time x crosses targetPosition.x (the spawn x), so the flake
	/// oscillates around it.
	/// </summary>
	bool movingRight;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		Init ();
	}
	
	void Init()
	{
		rotSpeed = UnityEngine.Random.Range(2f, 50f);
		alpha = 1;
		
		alphaSpeed = UnityEngine.Random.Range(0.5f, 0.9f);
		
		
		float xRange = UnityEngine.Random.Range(-600f, 600f);
		transform.localPosition = new Vector3(xRange, GameController.Instance.top.position.y + 100, 0);
		
		float scale = UnityEngine.Random.Range(0.2f, 0.4f);
		transform.localScale = new Vector3(scale, scale, 1);
		
		// Dividing by scale + 0.8 (1.0 to 1.2) makes larger flakes fall slower.
		ySpeed = UnityEngine.Random.Range(-100f, -400f) / (scale + 0.8f);
		
		orgPosition = new Vector3(xRange, transform.position.y, transform.position.z);
		targetPosition = new Vector3(xRange, transform.position.y, transform.position.z);
		
		// The integer Range excludes its max and gives 50 to 99, so at scale 0.2 acc runs from 250
		// to 495.
		acc = UnityEngine.Random.Range(50, 100) / (scale);
		speedX = UnityEngine.Random.Range(25, 50) / (scale);
		
		movingRight = true;
	}
	
	// Update is called once per frame
	void Update () {
		// sway side to side
		speedX += (movingRight ? 1 : -1) * Time.deltaTime * acc;
		transform.position += new Vector3(speedX * Time.deltaTime, 0, 0);
		if ((movingRight && transform.position.x > targetPosition.x) || (!movingRight && transform.position.x < targetPosition.x))
		{
			movingRight = !movingRight;
		}
		deg += rotSpeed * Time.deltaTime ;
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, deg));
		
		transform.localPosition += new Vector3(0, ySpeed * Time.deltaTime, 0);
		
		if (transform.localPosition.y < GameController.Instance.bottom.position.y - 100)
		{
			Init();
		}
	}
}
