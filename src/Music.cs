/*
 * Plays one looping track chosen at random from MusicClips when the object starts.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	public AudioClip[] MusicClips;
	private AudioSource _audioSource;


	private void Awake() {
		_audioSource = gameObject.AddComponent<AudioSource>();
		_audioSource.loop = true;
	}

	void Start () {
		// The integer Random.Range excludes its max, giving an index from 0 to Length-1.
		_audioSource.clip = MusicClips[Random.Range(0, MusicClips.Length)];
		_audioSource.Play();
	}
}
