/*
 * On click it plays the hit particles and has ScreenFader fade to black. After FadingSpeed seconds
 * of real time it opens scene sceneNumber through LoadingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GoToNextSceneScript : MonoBehaviour
{
	[Header("Next Scene Script")]
	public int sceneNumber;

	public bool showAdmobInterstitial;
	public bool showUnityInterstitial;

	public ParticleSystem hit;

	// Use this for initialization
	void Start()
	{
		GetComponent<Button>().onClick.AddListener(() => GoToNextScene());
	}

	void GoToNextScene()
	{

		hit.Play();
		StartCoroutine(NextScene());
	}

	IEnumerator NextScene()
	{
		
		ScreenFader.instance.sceneLoaded(1); // fades the screen to black
		// A realtime wait still ends while timeScale is 0, for example while ShowImage has paused
		// the game.
		yield return new WaitForSecondsRealtime(ScreenFader.instance.FadingSpeed);
		LoadingScene.LoadScene(sceneNumber); // shows the loading scene
	}
}
