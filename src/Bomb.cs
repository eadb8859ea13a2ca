/*
 * Keeps a bomb faded to 20% alpha with its collider off until its y is less than 400 above the
 * camera's. It then turns opaque and collidable, and the flag stops this from repeating.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	private bool activeBomb;

	[SerializeField] tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		SetToInactive();
			}
	
	// Update is called once per frame
	void Update () {
		float dist = transform.position.y - GameCamera.Instance.transform.position.y;
		if (dist < 400 && !activeBomb) {
			SetToActive();
		}
	}
	
	
	public void SetToActive() {
		sprite.color = Color.white;
		collider2D.enabled = true;
		activeBomb = true;
	}
	
	public void SetToInactive() {
		sprite.color = new Color (1, 1, 1, 0.2f);
		collider2D.enabled = false;
		activeBomb = false;
	}
}
