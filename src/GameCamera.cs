/*
 * Follows a penguin vertically. Each frame the camera moves one tenth of the way toward a point
 * 350 above the attached penguin, keeping its starting x and z; a null penguin stops it.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {
	private static GameCamera instance;
	public static GameCamera Instance { get { return instance; } }

	[SerializeField] private Penguin attachedPenguin;
	float orgX, orgZ;

	void Awake() {
		instance = this;
		orgX = transform.position.x;
		orgZ = transform.position.z;
	}

	void Update() {
		if (attachedPenguin != null) {
			transform.position += ( new Vector3(orgX, attachedPenguin.transform.position.y + 350, orgZ) 
			  - transform.position) / 10f;
		}
	}

	public void ShiftToPenguin(Penguin penguin) {
		attachedPenguin = penguin;
	}
}
