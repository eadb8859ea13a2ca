/*
 * Plays every clip whose name matches, through the object's AudioSource at the given volume; if no
 * name matches, nothing plays. Awake must run first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private static SoundManager instance;
	public static SoundManager Instance { get { return instance; } }

	[SerializeField] private AudioClip[] clips;
	private AudioSource source;

	void Awake() {
		instance = this;
		source = GetComponent<AudioSource>();
	}

	public void PlaySound(string name, float volume) {
		foreach (AudioClip clip in clips) {
			if (clip.name == name) {
				source.PlayOneShot(clip, volume);
			}
		}
	}
}
