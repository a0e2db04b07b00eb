/*
 * Plays the opening clip on start and the closing clip when CloseSplash is called. The static
 * instance set in Awake lets scene buttons close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashController : MonoBehaviour {

	public static SplashController instance;

	public AnimationClip openingAnimation;
	public AnimationClip closingAnimation;

	Animator myAnimator;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		myAnimator = GetComponent<Animator>();
		OpenSplash();
	}

	public void OpenSplash()
	{
		myAnimator.Play(openingAnimation.name); // used for popup
	}

	public void CloseSplash()
	{
		myAnimator.Play(closingAnimation.name); // used for downscaling
	}

}
