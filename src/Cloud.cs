/*
 * Drifts a scaled, tinted sprite sideways at a random speed each frame and destroys it once its
 * world x passes 1000 either way.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	[SerializeField] tk2dSprite sprite;
	const float darkShade = 0.5f;
	const float outOfView = 1000;
	float xSpeed;

	public void Initialise(float scale, float alpha, bool isDark) {
		transform.localScale = new Vector3(scale, scale, 1);
		float shade = isDark ? darkShade : 1;
		sprite.color = new Color(shade, shade, shade, alpha);
		// 50 to 150 units a second; Range(0, 2) yields 0 or 1, which sets the direction.
		xSpeed = UnityEngine.Random.Range(50f, 150f) * (UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);
	}

	// drift sideways until out of view
	void Update() {
		transform.position += new Vector3(xSpeed * Time.deltaTime, 0, 0);
		if (Mathf.Abs(transform.position.x) > outOfView) {
			Destroy(gameObject);
		}
	}
}
