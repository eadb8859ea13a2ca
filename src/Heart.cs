/*
 * Makes a collectible heart that, like the bomb, stays faded and non-collidable until within 400
 * units above the camera. GetHeart disables the collider so it is collected once, then starts
 * FlyToContainer. That coroutine plays a sound and moves the heart toward the HeartContainer.
 * There it adds a heart and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Heart : MonoBehaviour {
	private bool activeHeart;

	[SerializeField] tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		SetToInactive();
	}
	
	// Update is called once per frame
	void Update () {
		float dist = transform.position.y - GameCamera.Instance.transform.position.y;
		if (dist < 400 && !activeHeart) {
			SetToActive();
		}
	}
	
	public void SetToActive() {
		sprite.color = Color.white;
		collider2D.enabled = true;
		activeHeart = true;
	}
	
	public void SetToInactive() {
		sprite.color = new Color (1, 1, 1, 0.2f);
		collider2D.enabled = false;
		activeHeart = false;
	}

	public void GetHeart() {
		collider2D.enabled = false;
		StartCoroutine (FlyToContainer ());
	}

	private IEnumerator FlyToContainer() {
		SoundManager.Instance.PlaySound ("heart", 0.8f);
		// Parenting to the camera keeps the heart moving with the scrolling view.
		transform.parent = GameCamera.Instance.transform;
		while (true) {
			var between = HeartContainer.Instance.transform.position - transform.position;
			// 187500 is about 433 squared, so the heart jumps 250 units per frame until it is
			// within roughly 433 units.
			if (Vector3.SqrMagnitude(between) > 187500) {
				transform.position += between.normalized * 250;
				yield return null;
			} else {
				HeartContainer.Instance.AddHeart();
				break;
			}
		}
		Destroy(gameObject);
	}
}
