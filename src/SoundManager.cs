using UnityEngine;

/// <summary>
/// Plays the scene's sound effects once each through its own AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;

	[Header("For Sounds")]
	public AudioClip buttonClick;

	AudioSource myAudioSource;

	void Awake () {
		instance = this;
		myAudioSource = GetComponent<AudioSource> ();
	}

	public void PlayEffect (AudioClip clip) {
		myAudioSource.PlayOneShot (clip);
	}
}
