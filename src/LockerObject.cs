/*
 * Runs a locker that rotates open or shut when clicked and controls the areas inside it. Setting
 * CurrentState starts the matching rotation. Closing forbids dragging placed items and disables
 * the area colliders at once. Opening restores both only after the rotation ends, so
 * InteractedWith cannot place anything into a closed locker.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class LockerObject : MonoBehaviour
{
	lockerState currentState;
	[Range(-360f, 360f)]
	public float rotationAngleY;
	float defaultRotationY;

	bool stop = false;

	[Header("For Sounds")]
	public AudioClip openingSound;
	public AudioClip closingSound;

	List<Interactable> arrayOfObjectsToLock = new List<Interactable>();

	[Header("AngleBased")]
	public Collider2D[] arrayOfAreaUnderConsidration = new Collider2D[0];

	/// <summary>
	/// Assigning any value, even the current one, starts the open or close sequence again.
	/// </summary>
	public lockerState CurrentState
	{
		get
		{
			return currentState;
		}
		set
		{
			currentState = value;
			if (currentState == lockerState.open)
			{
				OpenTheLocker();
			}
			else if (currentState == lockerState.close)
			{
				CloseTheLocker();
			}
		}
	}

	private void Start()
	{
		defaultRotationY = transform.rotation.eulerAngles.y;
		// Closing at start also plays the closing sound and locks the contents.
		CurrentState = lockerState.close;
		// Disaable all the objects in the lockers..
		LockObjects();
	}

	private void OnMouseDown()
	{
		CameraController.stop = true;
		// stop blocks another toggle until the rotation tween clears it.
		if (!stop)
		{
			stop = true;
			if (CurrentState == lockerState.close)
			{
				CurrentState = lockerState.open;
			}
			else
			{
				CurrentState = lockerState.close;
			}
		}
	}

	private void OnMouseUp()
	{
		CameraController.stop = false;
	}

	private void OpenTheLocker()
	{
		SoundManager.instance.PlayEffect(openingSound);
		transform.DOLocalRotate(new Vector3(transform.rotation.eulerAngles.x, rotationAngleY, transform.rotation.eulerAngles.z), 1f).OnComplete(() =>
		{
			// Items become draggable only once the door is fully open.
			UnlockObjects();
			stop = false;
		});
	}

	private void CloseTheLocker()
	{
		SoundManager.instance.PlayEffect(closingSound);
		LockObjects();
		transform.DOLocalRotate(new Vector3(transform.rotation.eulerAngles.x, defaultRotationY, transform.rotation.eulerAngles.z), 1f).OnComplete(() =>
		{
			stop = false;
		});
	}

	public void LockObjects()
	{
		int lenth = arrayOfAreaUnderConsidration.Length;
		for (int i = 0; i < lenth; i++) {
			// An area without points holds its items as direct children. An area with points is
			// read as the first arrayOfPoints.Length children of the area, each holding its item
			// as child 0.
			if (arrayOfAreaUnderConsidration [i].GetComponent<PlacingObjectData> ().arrayOfPoints.Length == 0) {
				int lenth2 = arrayOfAreaUnderConsidration [i].transform.childCount;
				for (int k = 0; k < lenth2; k++) {
					arrayOfAreaUnderConsidration [i].transform.GetChild (k).GetComponent<Interactable> ().isAllowToDrag = false;
				}
			} else {
				int length2 = arrayOfAreaUnderConsidration [i].GetComponent<PlacingObjectData> ().arrayOfPoints.Length;
				for (int j = 0; j < length2; j++) {
					if (arrayOfAreaUnderConsidration [i].transform.GetChild (j).childCount != 0) {
						arrayOfAreaUnderConsidration [i].transform.GetChild (j).GetChild (0).GetComponent<Interactable>().isAllowToDrag = false;
					}
				}
			}
		}
		for (int i = 0; i < arrayOfAreaUnderConsidration.Length; i++)
		{
			// Interactable's overlap and ray checks skip disabled colliders, so nothing new can
			// land here.
			arrayOfAreaUnderConsidration[i].enabled = false;
		}
	}

	private void UnlockObjects()
	{
		int lenth = arrayOfAreaUnderConsidration.Length;
		for (int i = 0; i < lenth; i++)
		{
			if (arrayOfAreaUnderConsidration[i].GetComponent<PlacingObjectData>().arrayOfPoints.Length == 0)
			{
				int lenth2 = arrayOfAreaUnderConsidration[i].transform.childCount;
				for (int k = 0; k < lenth2; k++)
				{
					arrayOfAreaUnderConsidration[i].transform.GetChild(k).GetComponent<Interactable>().isAllowToDrag = true;
				}
			}
			else
			{
				int length2 = arrayOfAreaUnderConsidration[i].GetComponent<PlacingObjectData>().arrayOfPoints.Length;
				for (int j = 0; j < length2; j++)
				{
					if (arrayOfAreaUnderConsidration[i].transform.GetChild(j).childCount != 0)
					{
						arrayOfAreaUnderConsidration[i].transform.GetChild(j).GetChild(0).GetComponent<Interactable>().isAllowToDrag = true;
					}
				}
			}
		}
		for (int i = 0; i < arrayOfAreaUnderConsidration.Length; i++)
		{
			arrayOfAreaUnderConsidration[i].enabled = true;
		}
	}
}
