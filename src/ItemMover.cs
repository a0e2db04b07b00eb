/*
 * Turns touch or mouse input into dragging Interactable items. A press picks the draggable item
 * with the highest sorting order under the point, detaches it, moves it to the drag layer and
 * locks the camera. Moves follow the pointer and keep the grab offset. A release waits 0.1s and
 * hands the item to Interactable.InteractedWith. The stop flag blocks a new pick until that
 * release has run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;

public class ItemMover : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last ItemMover to wake is the one stored here.
	/// </summary>
	public static ItemMover instance;

	public bool isTouchEnabled;

	[Header("For Checking")]
	public LayerMask interactableLayer;

	Camera myCamera;
	Vector3 location;

	[HideInInspector]
	public static GameObject selectedItem;

	bool stop = false;

	public static Vector3 previousPosition;
	Vector3 offset;
	Vector3 curScreenPoint;
	Vector3 curPosition;
	float screenMaxHeight;

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		myCamera = Camera.main;
		screenMaxHeight = CameraController.maxHeight;
	}

	void Update()
	{
		if (isTouchEnabled) {
			// Only the first touch drives dragging; other touches are ignored.
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
				{
					OnTouchBegin (touch.position);
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					OnTouchMoved ();
				}
				else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					StartCoroutine(OnTouchEnded ());
				}
			}
		} else {
			// Down is checked before up and hold, so the press frame never also counts as a move.
			if (Input.GetMouseButtonDown(0))
			{
				OnTouchBegin(Input.mousePosition);
			} else if (Input.GetMouseButtonUp(0))
			{
				StartCoroutine(OnTouchEnded());
			} else if (Input.GetMouseButton(0))
			{
				OnTouchMoved ();
			}
		}
	}

	void OnTouchBegin(Vector3 mosPos)
	{
		location = myCamera.ScreenToWorldPoint(mosPos);
		location.z = 0f;
		if (!stop)
		{
			// If a UI element is selected, the press goes to it and no item is picked.
			if (EventSystem.current.currentSelectedGameObject != null)
			{
				return;
			}

			Collider2D[] tempHits = Physics2D.OverlapCircleAll(location, 0.1f, interactableLayer);

			int tempOrder = 0;
			int tempIndex = -1;
			int length = tempHits.Length;
			// tempOrder starts at 0, so an item whose highest order is 0 or lower is never picked.
			for (int i = 0; i < length; i++)
			{
				if (tempHits[i].GetComponent<Interactable>() && tempHits[i].GetComponent<Interactable>().isAllowToDrag && tempHits [i].GetComponent<Interactable>().GetHighestSortingOrder() > tempOrder) {
					tempOrder = tempHits[i].GetComponent<Interactable>().GetHighestSortingOrder();
					tempIndex = i;
				}
			}

			if (tempIndex != -1) {

				if (tempHits [tempIndex].GetComponent<Interactable> ().tappingSound) {
					SoundManager.instance.PlayEffect (tempHits [tempIndex].GetComponent<Interactable> ().tappingSound);
				}

				CameraController.stop = true;
				stop = true;

				selectedItem = tempHits[tempIndex].gameObject;
				// Detaching lets the drag set world positions directly and frees any area point
				// the item sat on.
				selectedItem.transform.parent = null;
				selectedItem.transform.localScale = selectedItem.GetComponent<Interactable> ().originalScale;
				selectedItem.transform.localRotation = selectedItem.GetComponent<Interactable> ().originalRotation;

				previousPosition = selectedItem.transform.position;

				SpriteRenderer[] renderers = selectedItem.GetComponentsInChildren<SpriteRenderer>();
				foreach (SpriteRenderer r in renderers) {
					// Only active renderers move to Drag_Layer. Interactable sets the layer back
					// when it reorders the item.
					r.sortingLayerName = "Drag_Layer";
				}

				Anima2D.SpriteMeshInstance[] meshRenderers = selectedItem.GetComponentsInChildren<Anima2D.SpriteMeshInstance>();
				foreach (Anima2D.SpriteMeshInstance t in meshRenderers) {
					t.sortingLayerName = "Drag_Layer";
				}

				// Keeps the offset between the pointer and the item's pivot, so the item does not
				// jump to the pointer.
				offset = selectedItem.transform.position - myCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
				if (selectedItem.GetComponent<Interactable>().isAllowToChangeAnimation)
				{
					if (selectedItem.GetComponent<Animator>() != null)
					{
						// Restarts the item on its controller's first clip unless an item placed
						// on it has blocked this.
						selectedItem.GetComponent<Animator>().Play(selectedItem.GetComponent<Animator>().runtimeAnimatorController.animationClips[0].name);
					}
				}

				if (selectedItem.GetComponent<Interactable> ()) {
					selectedItem.GetComponent<Interactable> ().StopLoopSound ();
				}

				// Undoes the last placement: the area returns to its first clip, may change
				// animation again and stops its loop sound. The link is cleared only when the area
				// has an Animator.
				GameObject lastObjectTemp = selectedItem.GetComponent<Interactable>().lastInteractedWithObject;
				if (lastObjectTemp != null) {
					if (lastObjectTemp.GetComponent<Animator> ()) {
						lastObjectTemp.GetComponent<Animator> ().Play (lastObjectTemp.GetComponent<Animator> ().runtimeAnimatorController.animationClips [0].name);

						if (lastObjectTemp.GetComponent<Interactable> ()) {
							lastObjectTemp.GetComponent<Interactable> ().isAllowToChangeAnimation = true;
						}

						if (lastObjectTemp.GetComponent<PlacingObjectData> ()) {
							lastObjectTemp.GetComponent<PlacingObjectData> ().StopLoopSound ();
						}
						selectedItem.GetComponent<Interactable>().lastInteractedWithObject = null;
					}
				}

				return;
			}
		}
	}

	void OnTouchMoved()
	{
		if (selectedItem != null)
		{
			curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
			curPosition = myCamera.ScreenToWorldPoint(curScreenPoint) + offset;
			// y is held within maxHeight above or below the camera's y; x is free.
			curPosition.y = Mathf.Clamp(curPosition.y, myCamera.transform.position.y - screenMaxHeight, myCamera.transform.position.y + screenMaxHeight);
			selectedItem.transform.position = curPosition;
		}
	}

	public IEnumerator OnTouchEnded()
	{
		yield return new WaitForSeconds(0.1f);

		if (selectedItem != null)
		{
			GameObject temp = selectedItem;
			// Cleared before InteractedWith, so further move input does nothing while the item is
			// being placed.
			selectedItem = null;
			temp.GetComponent<Interactable>().InteractedWith();
		}

		// Camera and picking unlock even when no item was held.
		CameraController.stop = false;

		stop = false;
	}
}
