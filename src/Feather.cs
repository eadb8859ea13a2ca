/*
 * Animates one pooled feather. Initialise resets its colour, position, sprite and size, then
 * restarts FlyOff. FlyOff bursts the feather in a random direction for 0.1 seconds, then drifts it
 * downward while it swings and fades over 2 seconds. Finally it deactivates itself, though it
 * stays in the pool's queue.
 */
using System;
using UnityEngine;
using System.Collections;

public class Feather : MonoBehaviour {
	[SerializeField] tk2dSprite sprite;
	float size;

	// Use this for initialization
	public void Initialise (Vector2 pos, Vector2 scale) {
		gameObject.SetActive (true);
		sprite.color = Color.white;
		transform.position = pos;
		// Stopping by name first keeps a recycled feather from running two FlyOff coroutines at
		// once.
		StopCoroutine ("FlyOff");
		StartCoroutine ("FlyOff");
		// The integer Range excludes its upper bound, so this picks feather1 to feather5.
		GetComponent<tk2dSprite>().SetSprite("feather" + UnityEngine.Random.Range(1, 6));

		// Example: scale (1,1) gives a size between 0.5 and 1.25, which also scales the fall speed
		// below.
		size = UnityEngine.Random.Range (0.2f * scale.x * 2.5f, 0.5f * scale.y * 2.5f);
		transform.localScale = new Vector3 (size, size, 1);
	}


	IEnumerator FlyOff() {
		var xSpeed = UnityEngine.Random.Range(-1000, 1000);
		var ySpeed = UnityEngine.Random.Range(-1000, 1000);
		// make it scatter and settle around
		for (float t = 0; t < 0.1f; t+= Time.deltaTime) {
			var xMove = xSpeed * Time.deltaTime;
			var yMove = ySpeed * Time.deltaTime;
			transform.position += new Vector3 (xMove, yMove);
			float angle = Mathf.Atan2(yMove, -xMove) * Mathf.Rad2Deg;
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 100);

			// wait one frame
			yield return null;
		}

		float degree = transform.rotation.eulerAngles.z;
		var movingRight = true;
		var currDegree = transform.rotation.eulerAngles.z;
		var acc = 1000f;
		var maxSpeed = 1000f;
		var speedX = 100f;
		// wander a while
		for (float t = 0; t < 2; t+= Time.deltaTime) {
			// The vertical step is the smaller of -300·dt·size and -2, so the feather falls at
			// least 2 units per frame. It keeps a quarter of its burst x speed.
			transform.position += new Vector3(xSpeed * Time.deltaTime / 4, Mathf.Min(-300 * Time.deltaTime*size, -2));

			var targetZ = degree;
			movingRight = (targetZ < currDegree) ;
			maxSpeed = Mathf.Abs(degree * 500);
						
			speedX += (movingRight ? -1 : 1) * Time.deltaTime * acc;
			if (speedX > maxSpeed) {
				speedX = maxSpeed;
			}
			if (speedX < -maxSpeed) {
				speedX = -maxSpeed;
			}
			
			currDegree += speedX * Time.deltaTime;
			transform.localRotation = Quaternion.Euler( new Vector3(0,0,currDegree));
			
			if (movingRight && currDegree < targetZ || !movingRight && currDegree > targetZ) {
				movingRight = !movingRight;
			}

			// Alpha falls linearly from 1 at t=0 to 0 at t=2.
			sprite.color = new Color(1,1,1,(2-t)/2);
			
			// wait one frame
			yield return null;
		}
		gameObject.SetActive (false);
	}
}
