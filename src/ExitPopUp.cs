/*
 * Opens an exit prompt when Escape is held, unless the prompt or pp_Page is already showing. It
 * dims the screen and hides the listed buttons. YesButton quits the app, and NoButton reverses
 * what the Escape branch changed.
 */
using UnityEngine;

public class ExitPopUp : MonoBehaviour
{

	public GameObject ExitPopBg;
	public GameObject blackTexture;
	public GameObject pp_Page;

	[Space(10)]
	public GameObject[] arrayOfButtonsToHide = new GameObject[0];

	public AudioSource buttonAudioSource;
	public AudioClip buttonClickSound;

	/// <summary>
	/// Both overlays start hidden, so the first Escape press can pass the activeSelf test in
	/// Update.
	/// </summary>
	private void Start()
	{
		ExitPopBg.SetActive(false);
		blackTexture.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// GetKey is true on every frame the key is held, but once ExitPopBg is active this branch
		// is skipped, so the buttons are hidden only once.
		if (Input.GetKey(KeyCode.Escape) && !ExitPopBg.activeSelf && !pp_Page.activeSelf)
		{
			Debug.Log("Exit Button Pressed");
			ExitPopBg.SetActive(true);
			blackTexture.SetActive(true);
			for (int i = 0; i < arrayOfButtonsToHide.Length; i++)
			{
				arrayOfButtonsToHide[i].SetActive(false);
			}

		}
	}

	public void YesButton()
	{
		buttonAudioSource.PlayOneShot(buttonClickSound);
		Application.Quit();
	}

	public void NoButton()
	{
		buttonAudioSource.PlayOneShot(buttonClickSound);
		ExitPopBg.SetActive(false);
		blackTexture.SetActive(false);
		for (int i = 0; i < arrayOfButtonsToHide.Length; i++)
		{
			arrayOfButtonsToHide[i].SetActive(true);
		}
	}
}
