using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonScript : MonoBehaviour {

	public string goToSceneName;

	/// <summary>
	/// Latches on the first Escape so the state is saved and the scene load started only once.
	/// </summary>
	private bool stop=false;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && stop == false)
		{
			stop = true;
			// saving current stats
			StateSaverAndLoader.instance.SaveTheState(); // helpful to save the current state of the game 
			SceneManager.LoadSceneAsync(goToSceneName,LoadSceneMode.Single);
		}
	}
}
