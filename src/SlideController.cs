/*
 * Slides a character that is dropped onto pointToStand. Update starts SlideEffect once and locks
 * the character and this collider. The coroutine plays both animations and then frees the
 * character after the ride.
 */
using UnityEngine;
using System.Collections;

public class SlideController : MonoBehaviour {
	private bool stop;
	public Transform pointToStand;
	public AnimationClip characterAnimationToPlay;
	public AnimationClip AnimationToPlay;

	private BoxCollider2D myCollider;
	private Animator myAnimator;

	void Start () {
		//Getting the animator Components reference
		myAnimator = GetComponent<Animator> ();
		myCollider = GetComponent<BoxCollider2D> ();
	}

	void Update () {
		
		//If child is place on point, child will slide
		if (pointToStand.childCount != 0 && !stop) {
			stop = true;
			myCollider.enabled = false;
			pointToStand.GetChild (0).GetComponent<CharacterManager> ().isAllowToDrag = false;
			StartCoroutine (SlideEffect ());
		} else if (pointToStand.childCount == 0){
			myAnimator.Play("IDLE");
		}
	}


	//Sliding the child effect
	IEnumerator SlideEffect(){
		yield return new WaitForSeconds(0.5f);
		pointToStand.localPosition = Vector3.zero;
		pointToStand.GetChild (0).localPosition = Vector3.zero;
		pointToStand.GetChild (0).GetComponent<Animator>().Play(characterAnimationToPlay.name);
		myAnimator.Play (AnimationToPlay.name);
		yield return new WaitForSeconds(2f);
		pointToStand.GetChild(0).GetComponent<CharacterManager>().isAllowToDrag = true;
		// Unparenting empties pointToStand, which lets the next frame's Update go back to IDLE.
		pointToStand.GetChild (0).parent = null;
		stop = false;
		myCollider.enabled = true;
	}
}
