/*
 * Switches a set of objects or particle systems on and off on alternate taps, with a sound, and
 * holds the camera still from press to release.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SwitcherObject : MonoBehaviour {
	public bool isParticleSystemBased;
	public GameObject[] arrayOfToTurnOn = new GameObject[0];
	public ParticleSystem[] arrayOfParticleSystems = new ParticleSystem[0];
	bool turnOnNext = true;
	AudioSource audioSourceObject;
	//Header For Audio Clips
	[Header("For Sounds")]
	public AudioClip tappingSound;
	// Use this for initialization
	void Start () {
		audioSourceObject = GetComponent<AudioSource>();
		GetComponent<BoxCollider2D>().isTrigger = true;
		// Only an AudioSource added here is set to loop at volume 0.3; an existing one keeps its
		// own settings.
		if (audioSourceObject == null) {
			gameObject.AddComponent (typeof(AudioSource));
			audioSourceObject = GetComponent<AudioSource>();
			audioSourceObject.playOnAwake = false;
			audioSourceObject.loop = true;
			audioSourceObject.volume = 0.3f;
		}
	}
	
	void OnMouseDown () {
		CameraController.stop = true;
		if (!isParticleSystemBased) {
			audioSourceObject.PlayOneShot (tappingSound);
			for (int i = 0; i < arrayOfToTurnOn.Length; i++) {
				// turnOnNext starts true, so the first tap activates every listed object and the
				// second tap deactivates them.
				arrayOfToTurnOn [i].SetActive (turnOnNext);
			}
			turnOnNext = !turnOnNext;
		} else {
			if (turnOnNext) {
				// In particle mode the clip plays through the source and loops if the source
				// loops. The next tap stops it and clears the clip.
				audioSourceObject.clip = tappingSound;
				audioSourceObject.Play ();
				for (int i = 0; i < arrayOfParticleSystems.Length; i++) {
					arrayOfParticleSystems [i].Play ();	
				}
			} else {
				audioSourceObject.Stop ();
				audioSourceObject.clip = null;
				for (int i = 0; i < arrayOfParticleSystems.Length; i++) {
					arrayOfParticleSystems [i].Stop ();	
				}
			}
			turnOnNext = !turnOnNext;
		}
	}

	void OnMouseUp () {
		CameraController.stop = false;
	}
}
