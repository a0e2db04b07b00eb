/*
 * On the first click it plays a click sound, saves state, closes the splash and shows one kind of
 * ad. It then loads nextSceneName after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GoToNextSceneDirect : MonoBehaviour
{
	[Header("Next Scene Script")]
	public string nextSceneName;

	/// <summary>
	/// Blocks repeat clicks during the two-second wait.
	/// </summary>
	bool stop=false;

	/// <summary>
	/// Static, so the count keeps rising across scenes and button instances.
	/// </summary>
	public static int AdsCount;

	// Use this for initialization
	void Start()
	{
		GetComponent<Button>().onClick.AddListener(() => GoToNextScene());
	}

	void GoToNextScene()
	{
		if (stop == false)
		{
			stop = true;
			SoundManager.instance.PlayEffect(SoundManager.instance.buttonClick);
			StateSaverAndLoader.instance.SaveTheState(); // helpful to save the current state of the game
			SplashController.instance.CloseSplash();
			ShowAds();
			StartCoroutine(goToNext());
		}
	}

	IEnumerator goToNext()
	{
		yield return new WaitForSeconds(2f);
		SceneManager.LoadSceneAsync(nextSceneName,LoadSceneMode.Single);
	}

	void ShowAds()
	{
		AdsCount++;

		// The mod 5 test runs first, so counts 5 and 10 show the video ad, counts 2, 4, 6 and 8
		// show the promo image, and the other odd counts show the interstitial.
		if (AdsCount % 5 == 0)
		{
			TsAdsManager.showvungleAds();
		}
		else if (AdsCount % 2 == 0)
		{
			FindObjectOfType<ShowImage>().showimage();
		}
		else
		{
			TsAdsManager.showfb();
		}
	}
}
