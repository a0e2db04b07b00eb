using UnityEngine;

// This script is used to generate the object again and again on the tapping of the given spawn point object
[RequireComponent (typeof(PolygonCollider2D))]
public class ObjectGenerator : MonoBehaviour {
	[Header ("For Generation")]
	public Transform instantiationPoint; // This is the spawning point, where to spawn object
	public bool isObjectToHideAutoAtStart; // While start of the game should we hide the object at the starting if already placed accross the map

	//Header For Audio Clips
	[Header ("For Sounds")]
	public AudioClip tappingSound; // This sound will be played at the each tapping of this point
 
	//Header For Objects Holding
	[Header ("For Objects Holding")]
	public GameObject[] arrayOfObjectsHolding = new GameObject[0]; // This is the array holding more than one index, ex=> Fruits holding in container => [Apple,Strawberry,Berry]
	[HideInInspector]
	public int currentIndexToActive;
	public bool isGenerateInfinite = true;

	/// <summary>
	/// Every held object starts with dragging off until a tap hands it out. With the hide flag,
	/// each one also starts inactive.
	/// </summary>
	void Start () {
		for(int i=0;i<arrayOfObjectsHolding.Length;i++){
			arrayOfObjectsHolding[i].GetComponent<Interactable>().isAllowToDrag = false;
			if(isObjectToHideAutoAtStart){
				arrayOfObjectsHolding[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// The camera stays still while the finger is down, and OnMouseUp releases it. While an item is
	/// being moved, a tap does nothing else.
	/// </summary>
	void OnMouseDown(){
		CameraController.stop = true;
		if (ItemMover.selectedItem != null)
			return;
		
		if (tappingSound != null) {
			SoundManager.instance.PlayEffect (tappingSound);
		}
		
		// If every held object has been handed out and looping is off, only the object at child
		// index 1 is released and taken out of the hierarchy. The next child then shifts into
		// index 1, so each later tap releases the next one.
		if (currentIndexToActive >= arrayOfObjectsHolding.Length && !isGenerateInfinite) {
			if (transform.childCount > 1) {
				transform.GetChild (1).gameObject.SetActive (true);
				transform.GetChild (1).transform.position = instantiationPoint.position;
				transform.GetChild (1).GetComponent<Interactable>().isAllowToDrag = true;
				transform.GetChild (1).GetComponent<Interactable>().InteractedWith();
				transform.GetChild (1).parent = null;
			}
			return;
		}
		
		// With looping on, the index wraps to 0. The first held object is then moved back to the
		// spawn point, even if it was already placed.
		if (currentIndexToActive >= arrayOfObjectsHolding.Length) {
			currentIndexToActive = 0;
		}
		
		//Changing the Parent of the Object
		arrayOfObjectsHolding[currentIndexToActive].transform.parent = null;
		
		arrayOfObjectsHolding [currentIndexToActive].SetActive (true);
		arrayOfObjectsHolding[currentIndexToActive].transform.position = instantiationPoint.position;
		arrayOfObjectsHolding[currentIndexToActive].GetComponent<Interactable>().isAllowToDrag = true;
		arrayOfObjectsHolding[currentIndexToActive].GetComponent<Interactable>().InteractedWith();
		
		currentIndexToActive++;
	}
	
	void OnMouseUp () {
		CameraController.stop = false;
	}
}
