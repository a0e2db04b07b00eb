/*
 * Steps a tapped object through a list of sprites or a list of animation clips, one step per
 * press, and holds the camera still from press to release.
 */
using UnityEngine;

public class StateChangerObject : MonoBehaviour {
	public bool isSpriteBased;
	public int touchCount;
	public Sprite[] arrayOfSpritesToChangeWith = new Sprite[0];
	SpriteRenderer mySpriteRenderer;
	public AnimationClip[] arrayOfAnimatioinClips = new AnimationClip[0];
	Animator myAnimator;

	// FOR AUDIO CLIP
	//Header For Audio Clips
	[Header("For Sounds")]
	public AudioClip tappingSound;

	// Use this for initialization
	void Start () {
		mySpriteRenderer = GetComponent<SpriteRenderer> ();
		myAnimator = GetComponent<Animator> ();
	}

	void OnMouseDown(){
		CameraController.stop = true;
		if (tappingSound != null) {
			SoundManager.instance.PlayEffect (tappingSound);
		}
		if (isSpriteBased) {
			// touchCount wraps before it is used: with three sprites it goes 0, 1, 2 and then back
			// to 0 on the fourth tap.
			if(touchCount>=arrayOfSpritesToChangeWith.Length){
				touchCount = 0;
			}
			mySpriteRenderer.sprite = arrayOfSpritesToChangeWith[touchCount];
			touchCount++;
		} else {
			if(touchCount>=arrayOfAnimatioinClips.Length){
				touchCount = 0;
			}
			myAnimator.Play(arrayOfAnimatioinClips[touchCount].name);
			touchCount++;
		}
	}

	void OnMouseUp () {
		CameraController.stop = false;
	}
}
