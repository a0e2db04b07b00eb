using UnityEngine;
using Anima2D;

//This script holds the data for sortingOrders to Placing Object and points on which it can be place
public class PlacingObjectData : MonoBehaviour {
	[Header("For Modes")]
	public bool isManualMode; // Provide your own sortingOrder and assign it manually
	public SpriteRenderer objectForReference_SP; // The Object referenced should be with Sprite Renderer Component
	public SpriteMeshInstance objectForReference_SMI; // The Object referenced should be with Sprite Mesh Instance Component (Skeletal Animation System used - Assets => Anima2D)
	public int sortingOrderOfPlacingObject; // SortingOrder for PlacingObject
	public string sortingLayerNameOfPlacingObject; // SortingLayername for PlacingObject
	public bool isTouchedObjectReset; // While placing should we reset the touched Object
	public bool isChangeSortingOrderAccordingToWorld; // While placing object should change the sortingOrder according to the world position, higher the y position lower the sortingOrder

    //Header for points placed
    [Header("For Points Get")]
    public bool isAutoGet;
    public AnimationClip clipToPlay; // Animation to play when Placed
	public Transform[] arrayOfPoints; // Array of points placed on object
	public AudioClip[] arrayOfObjectPlacedSounds; // This sound will be played at the collision with points
	public bool isLoopType; // In the case of some object need to attached a sound with it ex=> Sprinkler,Washing Machine.
	[HideInInspector]
	public AudioSource myAudioSource; // Reference audioSource to play / stop the sprinkler / washingMachine sound
	[Range(0,1)]
	public float ClipVolume = 0.5f;

	// Set sortingOrder automatically
	public int getSortingOrderToPlace{
		// Outside manual mode, the order is one above the reference renderer, so a placed object
		// draws just in front of it. If both references are set, the mesh instance wins because it
		// is checked last. Example: reference order 7 gives 8.
		get{
			if(!isManualMode){
				if(objectForReference_SP!=null){
					sortingOrderOfPlacingObject = objectForReference_SP.sortingOrder + 1;
				}
				if(objectForReference_SMI!=null){
					sortingOrderOfPlacingObject = objectForReference_SMI.sortingOrder + 1;
				}
				return sortingOrderOfPlacingObject;
			}
			return sortingOrderOfPlacingObject;
		}
	}

	// Set sortingLayerName automatically
	public string getSortingLayerNameToPlace{
		// This follows the same rule as the sorting order: the mesh instance's layer overrides the
		// sprite's when both are set. In manual mode the stored name is returned unchanged.
		get{
			if(!isManualMode){
				if(objectForReference_SP!=null){
					sortingLayerNameOfPlacingObject = objectForReference_SP.sortingLayerName;
				}
				if(objectForReference_SMI!=null){
					sortingLayerNameOfPlacingObject = objectForReference_SMI.sortingLayerName;
				}
				return sortingLayerNameOfPlacingObject;
			}else{
				return sortingLayerNameOfPlacingObject;
			}
		}
	}

	/// <summary>
	/// With auto get, the points are rebuilt from the direct children each time the object is
	/// enabled, replacing any assigned in the inspector.
	/// </summary>
	void OnEnable(){
        if (isAutoGet)
        {
            int temp = transform.childCount;
            arrayOfPoints = new Transform[temp];
            for (int i = 0; i < temp; i++)
            {
                arrayOfPoints[i] = transform.GetChild(i);
            }
        }
		if(!isManualMode){
			if(objectForReference_SP!=null){
				sortingOrderOfPlacingObject = objectForReference_SP.sortingOrder + 1;
			}
			if(objectForReference_SMI!=null){
				sortingOrderOfPlacingObject = objectForReference_SMI.sortingOrder + 1;
			}
		}
	}

	/// <summary>
	/// The collider is forced to a trigger, so placing is detected by overlap and never by physical
	/// contact.
	/// </summary>
	void Start () {
		//Setting to be used only as trigger not for collision
		GetComponent<Collider2D>().isTrigger = true;
		// The looping source starts with no clip, so whatever plays the placed sound must assign
		// one.
		if (isLoopType) {
			gameObject.AddComponent (typeof(AudioSource));
			myAudioSource = gameObject.GetComponent<AudioSource> ();
			myAudioSource.playOnAwake = false;
			myAudioSource.loop = true;
			myAudioSource.volume = ClipVolume;
		}
		if(isChangeSortingOrderAccordingToWorld){
			ChangeMySortingOrder();
		}
	}

	/// <summary>
	/// World y maps to order = |Screen.height/2 - y*100|, so lower objects draw in front while
	/// y*100 stays below half the screen height. Example: height 1080 and y 2.5 give 290, while y
	/// -1 gives 640. All renderers move to the "Default" layer and keep their offsets from the
	/// first one found.
	/// </summary>
	void ChangeMySortingOrder(){
		float tempPos = transform.position.y;
		int orderToSet = (int)(tempPos *100);
		orderToSet = Mathf.Abs((int)(Screen.height/2f) - orderToSet);

		SpriteRenderer[] tempSpArray = GetComponentsInChildren<SpriteRenderer>(true);
		SpriteMeshInstance[] tempSmArray = GetComponentsInChildren<SpriteMeshInstance>(true);
		if(tempSpArray.Length!=0){
			int firstItemSortingOrder = tempSpArray[0].sortingOrder;
			foreach(SpriteRenderer item in tempSpArray){
				item.sortingLayerName = "Default";
				int difference = item.sortingOrder - firstItemSortingOrder;
				item.sortingOrder = difference + orderToSet;
			}
		}
		if(tempSmArray.Length!=0){
			int firstItemSortingOrder = tempSmArray[0].sortingOrder;
			foreach(SpriteMeshInstance item in tempSmArray){
				item.sortingLayerName = "Default";
				int difference = item.sortingOrder - firstItemSortingOrder;
				item.sortingOrder = difference + orderToSet;
			}
		}
	}

	/// <summary>
	/// Clearing the clip as well as stopping leaves the source ready for a different sound.
	/// </summary>
	public void StopLoopSound(){
		if (myAudioSource != null) {
			myAudioSource.Stop ();
			myAudioSource.clip = null;
		}
	}

}
