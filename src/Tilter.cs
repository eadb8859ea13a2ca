using UnityEngine;
using System.Collections.Generic;

public class Tilter : MonoBehaviour {
	private static Tilter instance;
	public static Tilter Instance { get { return instance; } }

	// sideways sway of each penguin, for every penguin it stands on
	const float swayPerPenguin = 1.5f;
	const float swaySpeed = 1f;

	List<Penguin> penguins = new List<Penguin>();
	float swayTime = 0;

	void Awake() {
		instance = this;
	}

	public void AddPenguin(Penguin penguin) {
		penguins.Add(penguin);
	}

	public void RemovePenguins() {
		penguins.Clear();
	}

	// the higher a penguin stands, the further it sways
	void Update() {
		float lastSway = Mathf.Sin(swayTime * swaySpeed);
		swayTime += Time.deltaTime;
		float swayChange = Mathf.Sin(swayTime * swaySpeed) - lastSway;
		for (int i = 0; i < penguins.Count; i++) {
			if (penguins[i] != null) {
				penguins[i].transform.position += new Vector3(swayChange * swayPerPenguin * (i + 1), 0, 0);
			}
		}
	}
}
