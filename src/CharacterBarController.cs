using UnityEngine;

/// <summary>
/// The bar of characters; saving a scene closes its panel first.
/// </summary>
public class CharacterBarController : MonoBehaviour {
	public static CharacterBarController instance;
	public GameObject panel;

	void Awake () {
		instance = this;
	}

	public void ClosePanel () {
		panel.SetActive (false);
	}
}
