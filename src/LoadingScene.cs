using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the loading scene, whose LoadingScene then loads the scene asked for.
/// </summary>
public class LoadingScene : MonoBehaviour {
	const string loadingSceneName = "Loading";
	static int sceneToLoad;

	public static void LoadScene (int sceneNumber) {
		sceneToLoad = sceneNumber;
		SceneManager.LoadSceneAsync (loadingSceneName);
	}

	void Start () {
		SceneManager.LoadSceneAsync (sceneToLoad);
	}
}
