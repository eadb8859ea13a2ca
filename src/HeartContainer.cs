/*
 * Holds the player's lives as heart objects under this transform. Initialise adds three, and
 * AddHeart lays new ones out in rows of five. SubtractHeart destroys the newest and reports when
 * none remain.
 */
using UnityEngine;
using System.Collections;

public class HeartContainer : MonoBehaviour {
	private static HeartContainer instance;
	[SerializeField] GameObject heartPrefab;
	Stack hearts;
	int numHearts;
	public static HeartContainer Instance { get { return instance; } }

	// Use this for initialization
	void Awake () {
		instance = this;
		hearts = new Stack ();
	}

	public void Initialise() {
		AddHeart ();
		AddHeart ();
		AddHeart ();
	}

	public void AddHeart() {
		var newHeart = (GameObject)Instantiate (heartPrefab);
		newHeart.transform.parent = transform;
		// Example: numHearts 6 gives (-100, -80, -1), the second column of the second row, one
		// unit nearer in z.
		newHeart.transform.localPosition = new Vector3 (-(numHearts%5)* 100, -(numHearts / 5)*80, -(numHearts/5));
		hearts.Push (newHeart);
		numHearts++;
	}

	public bool SubtractHeart() {
		numHearts--;
		Destroy ((GameObject)hearts.Pop ());
		// Returns true only when the count reaches exactly zero.
		if (numHearts == 0) {
			return true;
		}
		return false;
	}
}
