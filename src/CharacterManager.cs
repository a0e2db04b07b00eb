using UnityEngine;

/// <summary>
/// A draggable character: wears one outfit of its dress list at a time and holds items in its hands.
/// </summary>
public class CharacterManager : Interactable {
	[Header("For Dresses")]
	public GameObject[] arrayOfDresses = new GameObject[0];
	public int currentDressNumber;

	// Child 0 of each hand is the slot that holds an item.
	[Header("For Hands")]
	public Transform[] arrayOfHands = new Transform[0];

	public void ChangeMyDressTo (int dressNumber) {
		for (int i = 0; i < arrayOfDresses.Length; i++) {
			arrayOfDresses [i].SetActive (i == dressNumber);
		}
	}
}
