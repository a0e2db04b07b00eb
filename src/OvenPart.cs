/*
 * Switches an oven between its closed and open door sprites when a click lands on whichever door
 * is shown, and plays the matching sound.
 */
using UnityEngine;

public class OvenPart : MonoBehaviour {
	bool stop;
	//Headers For Ovens Parts
	public GameObject openDoor;
	public GameObject closeDoor;
	
	//Headers For Audios Clip
	[Header("For Sounds")]
	public AudioClip openingSound;
	public AudioClip closingSound;

	void Start () {
		// Starting locked also plays the closing sound once when the scene begins.
		lockTheDoor();
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Z is flattened so the click point lies in the sprites' 2D plane for the bounds test.
			tp.z = 0;
			if (closeDoor.activeSelf) {
				if(closeDoor.GetComponent<SpriteRenderer>().bounds.Contains(tp)){
					openTheDoor();
				}
			} else {
				if(openDoor.GetComponent<SpriteRenderer>().bounds.Contains(tp)){
					lockTheDoor();
				}
			}
		}
	}
	
	void lockTheDoor(){
		SoundManager.instance.PlayEffect (closingSound);
		closeDoor.SetActive (true);
		openDoor.SetActive (false);
	}
	
	void openTheDoor(){
		SoundManager.instance.PlayEffect(openingSound);
		closeDoor.SetActive (false);
		openDoor.SetActive (true);
	}
}
