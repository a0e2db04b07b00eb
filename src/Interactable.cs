/*
 * Decides where a dropped item lands and keeps its draw order and sounds in step. After a drag
 * ends, InteractedWith checks first a circle around the item and then a ray straight down for an
 * enabled PlacingObjectData area that is listed in arrayOfAreasToCollideWith. A match reparents
 * the item to a free point or to the area, plays a sound and may start an animation. If ground is
 * found instead, the item stays where it is or drops onto the nearest ground, and its draw order
 * comes from its height. Otherwise ResetMe sends it home. Sorting orders shift all child sprite
 * and mesh renderers together, so the item's inner layering stays.
 */
using UnityEngine;
using DG.Tweening;

public class Interactable : MonoBehaviour
{
	private float screenHeightFromCenter;

	[Header("For Animation")]
	public Collider2D[] arrayOfAreasToCollideWith = new Collider2D[0];
	public AnimationClip animationToTrigger;

	[Header("For Sounds")]
	public AudioClip tappingSound;
	public AudioClip[] arrayOfObjectPlacedSounds;
	/// <summary>
	/// When set, Start adds an AudioSource that loops the placed sound through PlayLoopSound until
	/// StopLoopSound. Without it, sounds play once through SoundManager.
	/// </summary>
	public bool isLoopType;
	[HideInInspector]
	public AudioSource myAudioSource;

	[Space(10f)]
	public bool isAllowToDrag = true;
	/// <summary>
	/// Cleared on an area item when another item triggers that area's animation. ItemMover sets it
	/// back when the placed item is picked up again.
	/// </summary>
	[HideInInspector]
	public bool isAllowToChangeAnimation = true;
	[HideInInspector]
	public bool isAllowToResetAnimationOnTouch = true;

	[HideInInspector]
	public Vector3 originalScale;
	[HideInInspector]
	public Vector3 originalPosition;
	[HideInInspector]
	public Quaternion originalRotation;
	protected Transform initParent;
	protected int initSortingOrder;
	protected bool initAllowToDrag;
	/// <summary>
	/// The area the item was last placed into. On the next pickup, ItemMover replays that area's
	/// first clip, stops its loop sound and clears this.
	/// </summary>
	[HideInInspector]
	public GameObject lastInteractedWithObject;

	[Range(0f, 1f)]
	public float ClipVolume = 0.5f;

	private void Awake()
	{
		// Captured in Awake, before any Start runs, so ResetMe and ItemMover restore the scale and
		// position the item had in the scene.
		originalScale = transform.localScale;
		originalPosition = transform.localPosition;
	}

	public void Start()
	{
		// Half the screen height in pixels, the base that ChangeMySortingOrder measures from.
		screenHeightFromCenter = Screen.height / 2f;
		gameObject.layer = LayerMask.NameToLayer("InteractableObject");

		// Set Every Things
		initParent = transform.parent;
		originalRotation = transform.localRotation;
		initAllowToDrag = isAllowToDrag;
		// ResetMe shifts the renderers back so that their lowest order equals this value again.
		initSortingOrder = GetLowesetSortingOrder();

		// This is only for Loop Type
		if (isLoopType) {
			// Volume is set once here from ClipVolume, so later edits to ClipVolume do not reach
			// this source.
			gameObject.AddComponent(typeof(AudioSource));
			myAudioSource = gameObject.GetComponent<AudioSource>();
			myAudioSource.playOnAwake = false;
			myAudioSource.loop = true;
			myAudioSource.volume = ClipVolume;
		}
	}

	public virtual void InteractedWith()
	{
		bool isTouchedGround = false;

		//////////////////////// Checking With circle for collidersss ////////////////////////
		Collider2D[] tempHits = Physics2D.OverlapCircleAll(transform.position, GetComponent<SpriteRenderer>().bounds.size.x / 4f);
		for (int i = 0; i < tempHits.Length; i++) {
			if (tempHits[i].GetComponent<PlacingObjectData>() && tempHits[i].GetComponent<PlacingObjectData>().enabled) {
				int length = arrayOfAreasToCollideWith.Length;
				for (int j = 0; j < length; j++) {
					// This is the same collider as arrayOfAreasToCollideWith[j], so j names the
					// area for the point search.
					if (tempHits[i].GetInstanceID() == arrayOfAreasToCollideWith[j].GetInstanceID()) {
						Debug.Log("Object is dragged inside an area");

						// Getting temporary data
						PlacingObjectData tempPOD = tempHits[i].GetComponent<PlacingObjectData>();

						// This will push item in areaa according to given points in the alloted area
						if (tempPOD.arrayOfPoints.Length != 0) {
							// -1 means every point holds some other item. continue then tries the
							// next listed area instead of giving up.
							int nearestPointIndex = FindNearestAvailableChildPointInArea(j);
							if (nearestPointIndex == -1) {
								continue;
							}

							// Playing Sound
							PlayARandomPlaceOrItemSound(tempPOD.arrayOfObjectPlacedSounds, tempPOD.isLoopType, tempPOD.myAudioSource);

							Transform nearestPointTransform = tempPOD.arrayOfPoints[nearestPointIndex];
							// The item is parented to the point and its local position is then
							// tweened to zero, so it lands exactly on the point.
							transform.parent = nearestPointTransform;
							transform.localScale = originalScale;
							transform.localRotation = originalRotation;

							ChangeMySortingOrderAccordingToPlace(tempPOD.getSortingOrderToPlace);

							Tween moveTween = transform.DOLocalMove(Vector3.zero, 0.25f);
							// A reset area shrinks the item to zero over the same 0.25s, then
							// ResetMe sends it home and restores its scale.
							if (tempPOD.isTouchedObjectReset) {
								transform.DOScale(0f, 0.25f).OnComplete(() => {
									ResetMe();
								});
							}

							if (tempPOD.clipToPlay != null) {
								// This uses the Animator of the root, which after reparenting is
								// the top of the area's hierarchy and not the item itself.
								transform.root.GetComponent<Animator>().Play(tempPOD.clipToPlay.name);
							}
							else {
								if (animationToTrigger != null && tempPOD.enabled) {
									// Stops the move tween alone and snaps at once so the area's
									// animation starts with the item in place; a reset area's
									// shrink goes on.
									moveTween.Pause();
									transform.localPosition = Vector3.zero;
									tempPOD.GetComponent<Animator>().Play(animationToTrigger.name);
	
									if (tempPOD.GetComponent<Interactable>()) {
										// Stops ItemMover from restarting the area's first clip if
										// the area itself is dragged while this animation runs.
										tempPOD.GetComponent<Interactable>().isAllowToChangeAnimation = false;
									}
								}
							}
						}
						else {
							// An area without points keeps the item at its dropped spot; only its
							// parent, scale and draw order change.
							transform.parent = tempPOD.transform;
							transform.localScale = originalScale;

							ChangeMySortingOrderAccordingToPlace(tempPOD.getSortingOrderToPlace);
						}

						// Set only on a successful placement. The return skips the ground and
						// reset checks.
						lastInteractedWithObject = tempPOD.gameObject;
						return;
					}
				}
			} else {
				// Ground counts only for colliders without an enabled PlacingObjectData, and it is
				// acted on only after every hit has been checked for an area.
				if (tempHits[i].CompareTag("Ground"))
					isTouchedGround = true;
			}
		}

		if (isTouchedGround == true) {
			ChangeMySortingOrder();
			return;
		}

		//////////////////////// Checking With raycast ////////////////////////
		bool isGroundBelow = false;
		// No distance is passed, so the ray has no length limit; the 3 only scales the direction.
		RaycastHit2D[] tempRayHits = Physics2D.RaycastAll(transform.position, Vector3.down * 3f);
		for (int i = 0; i < tempRayHits.Length; i++) {
			if (tempRayHits[i].collider.GetComponent<PlacingObjectData>() && tempRayHits[i].collider.GetComponent<PlacingObjectData>().enabled) {
				int length = arrayOfAreasToCollideWith.Length;
				for (int j = 0; j < length; j++) {
					if (tempRayHits[i].collider.GetInstanceID() == arrayOfAreasToCollideWith[j].GetInstanceID()) {
						Debug.Log("We raycasted and get an area with points or nor..");

						PlacingObjectData tempPOD = tempRayHits[i].collider.GetComponent<PlacingObjectData>();
						if (tempPOD.arrayOfPoints.Length != 0) {
							int nearestPointIndex = FindNearestAvailableChildPointInArea(j);
							if (nearestPointIndex == -1) {
								continue;
							}

							// Playing Sound
							PlayARandomPlaceOrItemSound(tempPOD.arrayOfObjectPlacedSounds, tempPOD.isLoopType, tempPOD.myAudioSource);

							Transform nearestPointTransform = tempPOD.arrayOfPoints[nearestPointIndex];
							transform.parent = nearestPointTransform;
							transform.localScale = originalScale;
							transform.localRotation = originalRotation;

							ChangeMySortingOrderAccordingToPlace(tempPOD.getSortingOrderToPlace);

							// Unlike the circle path, this tweens in world space toward the point
							// while already parented to it.
							transform.DOMove(nearestPointTransform.position, 0.25f);

							if (tempPOD.isTouchedObjectReset) {
								transform.DOScale(0f, 0.25f).OnComplete(() => {
									ResetMe();
								});
							}

							if (tempPOD.clipToPlay != null) {
								// This path plays the clip on the item's own Animator and never
								// uses animationToTrigger.
								GetComponent<Animator>().Play(tempPOD.clipToPlay.name);
							}
						}
						else {
							transform.parent = tempPOD.transform;
							transform.localScale = originalScale;

							ChangeMySortingOrderAccordingToPlace(tempPOD.getSortingOrderToPlace);

							// Keeps x and drops the item onto the area's y over 0.5s.
							Vector3 tempPosition = new Vector3(transform.position.x, tempRayHits[i].collider.transform.position.y, 0f);
							transform.DOMove(tempPosition, 0.5f);
						}

						lastInteractedWithObject = tempPOD.gameObject;
						return;
					}
				}
			}
			else {
				if (tempRayHits[i].collider.CompareTag("Ground")) {
					isGroundBelow = true;
				}
			}
		}

		// IF IT IS STILL TOUCHING THE GROUND ONLY
		if (isGroundBelow == true) {
			// Ground lies below but is not touched, so the item falls onto the nearest ground.
			DetectNearestGround(false);
			return;
		}

		// With no area and no ground found, the drop is undone.
		ResetMe();
	}

	/// <summary>
	/// Lower items draw in front. The order is the distance between half the screen height and
	/// y×100: on a 1080-pixel screen, y = 1 gives |540 - 100| = 440 and y = 2 gives 340.
	/// </summary>
	public void ChangeMySortingOrder()
	{
		float tempPos = transform.position.y;
		int tempIndex = 0;
		int highestTempIndex = 0;

		// A character also stacks above the highest order of any other character within 0.5 units,
		// so overlapping characters do not interleave.
		if (gameObject.GetComponent<CharacterManager>()) {
			Collider2D[] circleHits = Physics2D.OverlapCircleAll(transform.position, 0.4f, LayerMask.GetMask("InteractableObject"));
			for (int i = 0; i < circleHits.Length; i++) {
				// The comparison is by name, so any other object with this same name is skipped
				// too.
				if (circleHits[i].name != gameObject.name) {
					if (circleHits[i].GetComponent<CharacterManager>()) {
						if (Vector3.Distance(circleHits[i].transform.position, transform.position) <= 0.5f) {
							highestTempIndex = circleHits[i].GetComponent<CharacterManager>().GetHighestSortingOrder();
							if (highestTempIndex > tempIndex) {
								tempIndex = highestTempIndex;
							}
						}
					}
				}
			}
		}

		int orderToSet = (int)(tempPos * 100f);
		orderToSet = Mathf.Abs((int)screenHeightFromCenter - orderToSet);

		ChangeMySortingOrderAccordingToPlace(orderToSet + tempIndex);
	}

	/// <summary>
	/// Returns the index of the point this item already sits on, else of the closest empty point, or
	/// -1 when none is free.
	/// </summary>
	protected int FindNearestAvailableChildPointInArea(int Index)
	{
		PlacingObjectData tempPOD = arrayOfAreasToCollideWith[Index].GetComponent<PlacingObjectData>();

		float[] distances = new float[tempPOD.arrayOfPoints.Length];
		int length = distances.Length;
		for (int i = 0; i < length; i++) {
			// If there is no child on the point then calculate the distance between that point and our item
			if (tempPOD.arrayOfPoints[i].childCount == 0) {
				distances[i] = Vector3.Distance(transform.position, tempPOD.arrayOfPoints[i].position);
			} else {
				// If this point has child, then check before that if child is same as me, That means I am on the same point where i initially was
				if (transform.parent != null) {
					if (transform.parent.GetInstanceID() == tempPOD.arrayOfPoints[i].GetInstanceID()) {
						distances[i] = -1;
					} else {
						distances[i] = 100f;
					}
				} else {
					distances[i] = 100f;
				}
			}
		}

		float top = distances[0];
		// Worked case: distances {100, 2.5, -1} start at index -1, take index 1 at 2.5, then index
		// 2 at -1. If every value is 100, the result stays -1.
		int tempIndex = distances[0] != 100f ? 0 : -1;
		for (int i = 1; i < distances.Length; i++) {
			if (top > distances[i]) {
				top = distances[i];
				tempIndex = i;
			}
		}
		return tempIndex;
	}

	public int GetLowesetSortingOrder()
	{
		SpriteRenderer[] tempRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		Anima2D.SpriteMeshInstance[] tempMeshRenderers = GetComponentsInChildren<Anima2D.SpriteMeshInstance>(true);

		// The seed comes from the first sprite renderer, or else from the first mesh instance, so
		// at least one of the two must exist under this object. Inactive children count too.
		int lowestOrder = tempRenderers.Length > 0 ? tempRenderers[0].sortingOrder : tempMeshRenderers[0].sortingOrder;
		for (int i = 0; i < tempRenderers.Length; i++) {
			if (lowestOrder > tempRenderers [i].sortingOrder) {
				lowestOrder = tempRenderers [i].sortingOrder;
			}
		}

		for (int i = 0; i < tempMeshRenderers.Length; i++) {
			if (lowestOrder > tempMeshRenderers [i].sortingOrder) {
				lowestOrder = tempMeshRenderers [i].sortingOrder;
			}
		}

		return lowestOrder;
	}

	/// <summary>
	/// ItemMover uses this to pick the topmost item under a touch, and ChangeMySortingOrder uses it
	/// to stack characters.
	/// </summary>
	public int GetHighestSortingOrder()
	{
		SpriteRenderer[] tempRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		Anima2D.SpriteMeshInstance[] tempMeshRenderers = GetComponentsInChildren<Anima2D.SpriteMeshInstance>(true);

		int highestOrder = tempRenderers.Length > 0 ? tempRenderers[0].sortingOrder : tempMeshRenderers[0].sortingOrder;
		for (int i = 0; i < tempRenderers.Length; i++) {
			if (highestOrder < tempRenderers [i].sortingOrder) {
				highestOrder = tempRenderers [i].sortingOrder;
			}
		}

		for (int i = 0; i < tempMeshRenderers.Length; i++) {
			if (highestOrder < tempMeshRenderers [i].sortingOrder) {
				highestOrder = tempMeshRenderers [i].sortingOrder;
			}
		}

		return highestOrder;
	}

	/// <summary>
	/// Shifts every child renderer so the lowest becomes orderToPlace and the gaps between layers
	/// stay. Example: orders 3, 5 with orderToPlace = 10 become 10, 12.
	/// </summary>
	public void ChangeMySortingOrderAccordingToPlace(int orderToPlace, string sortingOrderLayer = "Default")
	{
		// Read before any order changes, so every difference is measured from the old lowest
		// order.
		int lowestSortOrder = GetLowesetSortingOrder();

		SpriteRenderer[] allRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		Anima2D.SpriteMeshInstance[] allMeshRenderers = GetComponentsInChildren<Anima2D.SpriteMeshInstance>(true);

		int difference = 0;

		for (int i = 0; i < allRenderers.Length; i++) {
			// This also resets the sorting layer, to Default unless told otherwise, which moves
			// the item off the Drag_Layer that ItemMover set during the drag.
			allRenderers[i].sortingLayerName = sortingOrderLayer;
			difference = allRenderers[i].sortingOrder - lowestSortOrder;
			allRenderers[i].sortingOrder = orderToPlace + difference;
		}

		for (int i = 0; i < allMeshRenderers.Length; i++) {
			allMeshRenderers[i].sortingLayerName = sortingOrderLayer;
			difference = allMeshRenderers[i].sortingOrder - lowestSortOrder;
			allMeshRenderers[i].sortingOrder = orderToPlace + difference;
		}

	}

	protected void PlayARandomPlaceOrItemSound(AudioClip[] PODSounds, bool isLoop, AudioSource mySource)
	{
		// The area's sounds win. The item's own list is the fallback and loops through the item's
		// own source when isLoopType is set.
		if (PODSounds.Length != 0) {
			if (isLoop) {
				// Random.Range with int bounds excludes the maximum, so every index in the list
				// can come up.
				mySource.clip = PODSounds[Random.Range(0, PODSounds.Length)];
				mySource.Play();
			} else {
				SoundManager.instance.PlayEffect (PODSounds [Random.Range (0, PODSounds.Length)]);
			}
		} else if (arrayOfObjectPlacedSounds.Length != 0) {

			if (isLoopType) {
				PlayLoopSound();
			} else {
				SoundManager.instance.PlayEffect (arrayOfObjectPlacedSounds [Random.Range (0, arrayOfObjectPlacedSounds.Length)]);
			}
		}
	}

	protected void DetectNearestGround(bool onGround = false)
	{
		if (!onGround) {
			RaycastHit2D[] allHits = Physics2D.RaycastAll(transform.position, Vector3.down * 3f);
			// Only Ground colliders whose transform lies within 100 units count. Distance is
			// measured to the collider's transform, not to the hit point.
			float tempValue = 100f;
			GameObject tempObject = null;
			for (int i = 0; i < allHits.Length; i++) {
				if (allHits[i].collider.CompareTag ("Ground")) {
					if (tempValue > Vector3.Distance (transform.position, allHits [i].transform.position)) {
						tempValue = Vector3.Distance (transform.position, allHits [i].transform.position);
						tempObject = allHits [i].collider.gameObject;
					}
				}
			}

			// The order is recomputed after the fall because it depends on the final y.
			transform.DOMoveY(tempObject.transform.position.y, 0.5f).OnComplete(() => {
				ChangeMySortingOrder();
			});
		} else {
			// With onGround set, ground under a 0.1 circle keeps the item in place; otherwise it
			// falls as above.
			Collider2D[] circleHits = Physics2D.OverlapCircleAll(transform.position, 0.1f);
			for (int i = 0; i < circleHits.Length; i++) {
				if (circleHits[i].CompareTag ("Ground")) {
					ChangeMySortingOrder();
					return;
				}
			}
			DetectNearestGround(false);

		}
	}

	public void ResetMe()
	{
		// Restores the state captured in Awake and Start, including isAllowToDrag, which
		// LockerObject may have turned off.
		transform.parent = initParent;
		transform.localScale = originalScale;
		transform.localPosition = originalPosition;
		transform.localRotation = originalRotation;
		isAllowToDrag = initAllowToDrag;
		ChangeMySortingOrderAccordingToPlace (initSortingOrder);
	}

	public void PlayLoopSound()
	{
		// Only a loop-type item has a source, so this does nothing for any other item.
		if (myAudioSource != null) {
			myAudioSource.clip = arrayOfObjectPlacedSounds[Random.Range(0, arrayOfObjectPlacedSounds.Length)];
			myAudioSource.Play();
		}
	}

	public void StopLoopSound()
	{
		if (myAudioSource != null) {
			myAudioSource.Stop();
			// With the clip cleared, a later play needs PlayLoopSound to choose a new clip.
			myAudioSource.clip = null;
		}
	}
}
