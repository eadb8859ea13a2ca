/*
 * Drives one penguin in a stacking game: it hangs from a rope until Drop detaches it, then C_Drop
 * moves it each frame under gravity, casting rays downward to land on another penguin or collect
 * hearts. A landing within 36 degrees on the top penguin stacks it, records penguinBelow, marks
 * that penguin as covered, notifies the camera, the tilter and onHitPenguin listeners, then runs
 * Sink, RotateToVector and Squash together. A steep landing, or one on a covered penguin, starts
 * BounceOff instead. Falling more than 1300 units below the camera subtracts a heart, which may
 * end the game, and destroys the penguin.
 */
using System;
using UnityEngine;
using System.Collections;

public class Penguin : MonoBehaviour {
	public event HitPenguin onHitPenguin;
	public delegate void HitPenguin();

	private const float yMaxSpeed = 1800f;
	private const float accY = -2500;
	private const float skin = 0.01f;
	private const float offsetToRopeEnd = -550;
	float ySpeed;
	Vector2 size;
	public Penguin penguinBelow;
	public bool isNotTop = false;
	float xSpeed = 0;

	public void AttachToRope(Transform rope, float z) {
		transform.parent = rope;
		transform.localPosition = new Vector3 (0, offsetToRopeEnd, z);
	}

	public void Drop(float xSpeed) {
		// The rope speed is scaled down tenfold, so Drop(500) drifts 50 units per second sideways.
		this.xSpeed = xSpeed/10;
		transform.parent = null;
		StartCoroutine ("C_Drop");
	}

	void Start() {
		size = GetComponentInChildren<PolygonCollider2D> ().bounds.size;
		// Range(1,6) yields 1 to 5, and half the time an "S" suffix is added to the sprite name.
		var sprite = "P" + UnityEngine.Random.Range(1,6) + (UnityEngine.Random.Range(0,2) == 0 ? "S" : String.Empty);
		GetComponentInChildren<tk2dSprite>().SetSprite(sprite);
	}

	IEnumerator C_Drop() {
		while (true) {
			ySpeed += accY * Time.deltaTime;
			// Caps fall speed at 1800; at -2500 per second squared that is reached after about
			// 0.72 seconds.
			if (Mathf.Abs (ySpeed) > yMaxSpeed) { ySpeed = (ySpeed < 0 ? -1 : 1) * yMaxSpeed; }
			float yMove = ySpeed * Time.deltaTime;
			float xMove = xSpeed * Time.deltaTime;

			// if this penguin is far down then lose power
			if (transform.position.y - GameCamera.Instance.transform.position.y < -1300) {
				if(HeartContainer.Instance.SubtractHeart()){
					GameController.Instance.OnGameOver();
				}
				SoundManager.Instance.PlaySound("fail", 1);
				Destroy(gameObject);
				yield break;
			}
		
			var p = (Vector2)transform.position;
			bool hitSurface = false;
			Vector2 yOrigin = new Vector2(p.x - size.x / 2, p.y);
			// Three rays start at the left edge, centre and right edge of the collider. Each is
			// only as long as this frame's move plus skin, so a surface is found before the
			// penguin can step through it.
			for (int i = 0; i < 3; i ++) {
				var newOrigin = yOrigin + new Vector2(size.x / 2 * i, 0);
				Debug.DrawRay(newOrigin , new Vector2(0, -100), Color.red);
				var hits = Physics2D.RaycastAll
					(newOrigin, 
					 new Vector2(0, -1), 
					 Mathf.Abs (yMove) + skin, 
					 1 << 8 | 1 << 9);
				if (hits.Length > 0) {
					foreach (var hit in hits) {
						bool isPenguin = hit.collider.tag == "Penguin";
						bool isHeart =  hit.collider.tag == "Heart";

						if (isPenguin) {
							// The penguin's own child collider lies on its rays and is skipped.
							if (hit.transform == transform.GetChild(0)) {
								continue;
							}
							Vector2 dir = hit.transform.position - transform.position;
							// The angle is 0 when the hit penguin is straight below. For dir
							// (-100,-100), Atan2(100,100) is 45, so the angle is -45. That exceeds
							// 36, and the negative angle sets xSpeed to +300, pushing away from
							// the hit.
							float angleToTurn = Mathf.Atan2(-dir.y, -dir.x) * Mathf.Rad2Deg - 90;
							if (Mathf.Abs(angleToTurn) > 36 || hit.transform.GetComponentInParent<Penguin>().isNotTop) {
								Debug.Log("Tilted too much!");
								if (angleToTurn > 0) {
									xSpeed = -300;
								} else {
									xSpeed = 300;
								}
								StopCoroutine("C_Drop");
								StartCoroutine(BounceOff(false));
								yield break;
							} 
							
							
							// Limits the move to the contact point minus skin, so the penguin
							// rests just above the one below.
							yMove = (Vector2.Distance(newOrigin, hit.point) - skin) * -1;
							ySpeed = 0;
							penguinBelow = hit.transform.GetComponentInParent<Penguin>();
							penguinBelow.isNotTop = true;
							GameCamera.Instance.ShiftToPenguin(this);
							Tilter.Instance.AddPenguin(this);
							StartCoroutine(Sink());
							StartCoroutine(RotateToVector(-dir));
							StartCoroutine(Squash(0.8f, 1));
							onHitPenguin();
							BloodManager.Instance.CreateFeather(transform.position + new Vector3(0,-40), 15, new Vector2 (0.5f, 0.5f));
							BloodManager.Instance.CreateBlood(transform.position + new Vector3(0,-40), 15);
							for (int snowIndex = 0; snowIndex < 3; snowIndex++) {
								GameController.Instance.CreateSnowFlake();
							}
							GameController.Instance.HideInstruction();
							yield break;
						} else if (isHeart) {
							hit.transform.GetComponent<Heart>().GetHeart();
						}
					}
				}
			}
			
			transform.position += new Vector3 (xMove, yMove, 0);
			float angle = Mathf.Atan2(yMove, -xMove) * Mathf.Rad2Deg + 90;
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			// Turns gradually toward the direction of travel instead of snapping.
			transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 5);
			yield return null;
		}
	}

	/// <summary>
	/// Launches upward at 1000 under the same gravity, with no collision checks. When gameover is
	/// true, falling off costs no heart and plays no sound.
	/// </summary>
	public IEnumerator BounceOff(bool gameover) {
		SoundManager.Instance.PlaySound ("boing", 1f);
		ySpeed = 1000;
		StartCoroutine (Squash (0.8f, 1));
		while (true) {
			// A destroyed Unity object compares equal to null, so the loop stops once the penguin
			// is gone.
			if (this == null) {
				yield break;
			}
			ySpeed += accY * Time.deltaTime;
			if (Mathf.Abs (ySpeed) > yMaxSpeed) { ySpeed = (ySpeed < 0 ? -1 : 1) * yMaxSpeed; }
			float yMove = ySpeed * Time.deltaTime;
			float xMove = xSpeed * Time.deltaTime;
			transform.position += new Vector3 (xMove, yMove, 0);

			// if this penguin is far down then lose power
			if (transform.position.y - GameCamera.Instance.transform.position.y < -1300) {
				if (!gameover) {
					if(HeartContainer.Instance.SubtractHeart()){
						GameController.Instance.OnGameOver();
					}
					SoundManager.Instance.PlaySound("fail", 1);
				}
				Destroy(gameObject);
				yield break;
			}
			yield return null;
		}
	}
			
	public IEnumerator Squash(float initY, float time) {
		if (penguinBelow != null) {
			// Each lower penguin gets a milder, shorter squash: 0.8 over 1 becomes 0.88 over 0.7,
			// then 0.96 over 0.7.
			StartCoroutine(penguinBelow.Squash(Mathf.Min(initY + 0.08f, 1), Mathf.Max (0.7f, time - 0.5f)));
		}
		transform.localScale = new Vector3 (1, initY, 1);
		var velocity = Vector3.zero;
		float maxTime = 2;
		while (true) {
			maxTime -= Time.deltaTime;
			// Stops after two seconds, whatever the scale has reached.
			if (maxTime <= 0) {
				yield break;
			}
			Vector3.SmoothDamp(transform.localScale, new Vector3 (1,1,1), ref velocity, time);
			transform.localScale += velocity;
			
			yield return null;
			if (this == null) {
				yield break;
			}
		}
	}
	
	IEnumerator RotateToVector(Vector3 forwardDir) {
		float maxTime = 1f;
		while (forwardDir != Vector3.zero) {
			maxTime -= Time.deltaTime;
			if (maxTime <= 0) {
				yield break;
			}
			float angle = Mathf.Atan2(forwardDir.y, forwardDir.x) * Mathf.Rad2Deg - 90;
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			transform.rotation = Quaternion.Slerp(
				transform.rotation, q, Time.deltaTime * 5);
			yield return null;
		}
	}

	public IEnumerator Sink() {
		float factor = 1f;
		// For about one second the penguin is pulled toward the one below. The step shrinks from 1
		// to 0, and vertical movement runs at half rate.
		while (factor > 0) {
			Vector3 dir = (penguinBelow.transform.position - transform.position).normalized;
			transform.position += new Vector3(dir.x * factor, dir.y * factor/2, 0);
			yield return null;
			factor -= Time.deltaTime;
		}
	}
}
