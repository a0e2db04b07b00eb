/*
 * Runs a machine while a character stands on characterStandingPoint. When a character arrives, it
 * starts a random movement sound and the first machine clip once. When the point empties, it stops
 * the sound and returns the machine to IDLE.
 */
using UnityEngine;

public class TrampolineController : MonoBehaviour {
	private bool stop;
	public Transform characterStandingPoint;
	public AnimationClip[] arrayOfMachineAnimations = new AnimationClip[0];

	//Header For Machine Move or Rotation
	[Header("For Machine")]
	public Animator machineAnimator;

	//For Machine moving Sounds
	[Header("For Sounds")]
	public AudioClip[] MachineMovementSounds;
	AudioSource machineAudioSource;

	// Use this for initialization
	void Start () {
		if (GetComponent<AudioSource> ()) {
			machineAudioSource = GetComponent<AudioSource> ();
		} else {
			gameObject.AddComponent (typeof(AudioSource));
			machineAudioSource = GetComponent<AudioSource> ();
			machineAudioSource.playOnAwake = false;
			machineAudioSource.loop = true;
			machineAudioSource.volume = 0.4f;
		}
	}

	// Update is called once per frame
	void Update () {
		if (characterStandingPoint.childCount == 0) {
			machineAudioSource.Stop ();
			machineAudioSource.clip = null;
			stop = false;
			machineAnimator.Play ("IDLE");
		} else {
			// stop latches the start so it runs once per arrival, and it resets only when the
			// point empties.
			if(!stop){
				stop = true;
				CharacterManager tempChild = characterStandingPoint.GetChild (0).GetComponent<CharacterManager> ();
				if (tempChild.GetComponent<PlacingObjectData> ()) {
					tempChild.GetComponent<PlacingObjectData> ().enabled = false;
				}
				bool tempIsObjectIsHold = false;
				for (int i = 0; i < 2; i++) {
					if (tempChild.arrayOfHands [i].GetChild (0).childCount != 0) {
						tempIsObjectIsHold = true;
					}
				}
				// A character holding something in hand 0 or 1 plays its controller's first clip
				// instead. Since stop is already set, the machine stays idle until the character
				// leaves.
				if (tempIsObjectIsHold) {
					tempChild.GetComponent<Animator> ().Play (tempChild.GetComponent<Animator> ().runtimeAnimatorController.animationClips [0].name);
					return;
				}
				// Random.Range with ints excludes the upper bound, so any index from 0 to Length -
				// 1 can be picked.
				machineAudioSource.clip = MachineMovementSounds [Random.Range (0, MachineMovementSounds.Length)];
				machineAudioSource.Play ();
				machineAnimator.Play (arrayOfMachineAnimations [0].name);
			}
		}
	}
}
