/*
 * Launches the object from a given point with a random upward velocity, pulls it down at 2500
 * units/s² and fades its sprite over one second, then deactivates it. Initialise first stops any
 * FlyOff still running.
 */
using UnityEngine;
using System.Collections;

public class SnowballParticle : MonoBehaviour {
	[SerializeField] tk2dSprite sprite;
	const float gravity = -2500;
	const float lifeTime = 1;

	public void Initialise(Vector2 pos) {
		transform.position = pos;
		StopCoroutine("FlyOff");
		StartCoroutine("FlyOff");
	}

	// thrown out, falls and fades
	IEnumerator FlyOff() {
		var speed = new Vector3(UnityEngine.Random.Range(-600f, 600f), UnityEngine.Random.Range(200f, 1000f));
		for (float t = 0; t < lifeTime; t += Time.deltaTime) {
			speed.y += gravity * Time.deltaTime;
			transform.position += speed * Time.deltaTime;
			sprite.color = new Color(1, 1, 1, 1 - t / lifeTime);
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
