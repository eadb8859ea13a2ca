/*
 * Keeps fixed pools of blood-particle and feather objects, created once in Awake and reused
 * afterwards. Each Create call takes an idle object from the unused stack. When that stack is
 * empty, it recycles the oldest active object from the used queue instead. The object is then
 * enqueued, activated and initialised through its component. Nothing here moves an object back to
 * the unused stacks, so once the pool is exhausted every request reuses the oldest object. Awake
 * must run before any Create call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodManager : MonoBehaviour {
	private static BloodManager instance;
	private const int maxBloodParticles = 100;
	private const int maxFeather = 30;

	[SerializeField] GameObject bloodParticles;
	[SerializeField] GameObject feather;
	private Stack<GameObject> unusedBloods;
	private Queue<GameObject> usedBloods;
	private Stack<GameObject> unusedFeathers;
	private Queue<GameObject> usedFeathers;

	public static BloodManager Instance { get { return instance; }}

	// Use this for initialization
	void Awake () {
		instance = this;
		unusedBloods = new Stack<GameObject>(maxBloodParticles);
		usedBloods = new Queue<GameObject>(maxBloodParticles);
		// object pooling
		for (int i = 0; i < maxBloodParticles; i++) {
			var blood = Instantiate (bloodParticles) as GameObject;
			unusedBloods.Push(blood);
			blood.SetActive (false);
		}
		unusedFeathers = new Stack<GameObject>(maxFeather);
		usedFeathers = new Queue<GameObject>(maxFeather);
		// object pooling
		for (int i = 0; i < maxFeather; i++) {
			var feather = Instantiate (this.feather) as GameObject;
			unusedFeathers.Push(feather);
			feather.SetActive (false);
		}
	}

	//object pooling afterwards
	public void CreateBlood(Vector2 pos, int amt) {
		// An amount of zero or less creates nothing.
		for (int i = 0; i < amt; i++) {
			CreateOneBlood(pos);
		}
	}

	void CreateOneBlood(Vector2 pos) {
		GameObject blood = null;
		if (unusedBloods.Count > 0) {
			blood = unusedBloods.Pop();
		} else {
			// Reached only once all 100 pooled objects sit in the queue, so the oldest one is
			// reused even if it is still playing.
			blood = usedBloods.Dequeue();
		}
		// Enqueuing at the tail makes this object the last candidate for recycling.
		usedBloods.Enqueue (blood);
				blood.SetActive (true);
				blood.GetComponent<SnowballParticle> ().Initialise (pos);
	}

	public void CreateFeather(Vector2 pos, int amt, Vector2 scale) {
		for (int i = 0; i < amt; i++) {
			CreateOneFeather(pos, scale);
		}
	}
	
	void CreateOneFeather(Vector2 pos, Vector2 scale) {
		GameObject feather = null;
		if (unusedFeathers.Count > 0) {
			feather = unusedFeathers.Pop();
		} else {
			// Same recycling rule as blood, with a pool of 30.
			feather = usedFeathers.Dequeue();
		}
		usedFeathers.Enqueue (feather);
		feather.SetActive (true);
		feather.GetComponent<Feather> ().Initialise (pos, scale);
	}
}
