using DG.Tweening;
using UnityEngine;

/// <summary>
/// Replaced at runtime after a swap, so this attribute only guarantees the collider exists before
/// the first drop.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ClothAttacherObjects : Interactable
{
    [Header("For Clothes")]
    public Sprite[] arrayOfFoldedTextures;
    public int currentIndexHolding;

    [Space(5)] public string targetObjectTag;
    SpriteRenderer mySpriteRenderer;

    private void Start()
    {
        base.Start();
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Called when a drag ends. The first matching character or area decides the outcome, so
    /// collider order matters when both overlap; ground counts only when neither matched.
    /// </summary>
    public override void InteractedWith()
    {
        // The radius is a quarter of the sprite width. For example, a sprite 2 units wide probes a
        // circle of radius 0.5 around its centre.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, mySpriteRenderer.bounds.size.x / 2 / 2);
        bool isTouchedGround = false;
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].CompareTag(targetObjectTag))
            {
                //This implies that we get the targetObject and we change the dress to the required one
                CharacterManager cm = hitColliders[i].GetComponent<CharacterManager>();
                // The dropped cloth and the character trade indices, so the item now holds the
                // outfit that was taken off.
                int temp = cm.currentDressNumber;
                cm.currentDressNumber = currentIndexHolding;
                currentIndexHolding = temp;
                cm.ChangeMyDressTo(cm.currentDressNumber);
                // The new index must be valid for arrayOfFoldedTextures as well as for the
                // character's dress list.
                mySpriteRenderer.sprite = arrayOfFoldedTextures[currentIndexHolding];
                //Change the position of this cloth
                Destroy(GetComponent<BoxCollider2D>());
                gameObject.AddComponent(typeof(BoxCollider2D));
                GoToGround();
                return;
            }
            else if (hitColliders[i].GetComponent<PlacingObjectData>())
            {
                // Only areas listed in arrayOfAreasToCollideWith accept the item.
                for (int j = 0; j < arrayOfAreasToCollideWith.Length; j++)
                {
                    if (hitColliders[i].GetInstanceID() == arrayOfAreasToCollideWith[j].GetInstanceID())
                    {
                        Debug.Log("Object is dragged inside an area");
                        PlacingObjectData placingObjectData = hitColliders[i].GetComponent<PlacingObjectData>();

                        if (placingObjectData.arrayOfPoints.Length != 0) //It means that we have PlacingPoints
                        {
                            int index = FindNearestAvailableChildPointInArea(j);
                            // A full area skips to the next listed area, and then to later
                            // overlaps.
                            if (index == -1) continue; //If there is no free points, then look for another similar
                            //Plays a sound if needed
                            PlayARandomPlaceOrItemSound(placingObjectData.arrayOfObjectPlacedSounds, placingObjectData.isLoopType, placingObjectData.myAudioSource);
                            //There are points to use
                            Transform point = placingObjectData.arrayOfPoints[index];
                            // The item is parented to the point before the move so that it follows
                            // the point afterwards.
                            transform.parent = point;
                            transform.localScale = originalScale;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);

                            transform.DOMove(point.position, 0.25f);

                            if (placingObjectData.isTouchedObjectReset)
                            {
                                // In reset areas the item shrinks to zero, then returns unparented
                                // to its start position and grows back over one second.
                                transform.DOScale(0, 0.25f).OnComplete(() =>
                                {
                                    transform.parent = null;
                                    transform.position = originalPosition;
                                    transform.DOScale(originalScale, 1);
                                });
                            }
                            if (placingObjectData.clipToPlay != null)
                            {
                                // The animator is looked up on the root of the new hierarchy,
                                // which is the placing point's root, not this item.
                                transform.root.GetComponent<Animator>().Play(placingObjectData.clipToPlay.name);
                            }
                        }
                        else
                        {
                            //Place It As child, and it will go in the layer 0f that particular sorting layer
                            transform.parent = placingObjectData.transform;
                            transform.localScale = originalScale;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);
                        }
                        return;
                    }
                }
            }
            else if (hitColliders[i].CompareTag("Ground"))
            {
                isTouchedGround = true;
            }
        }
        if (isTouchedGround)
        {
            // Ground within reach, and no target or listed area, only fixes the sorting order, and
            // the position is left as it is.
            ChangeMySortingOrder();
            return;
        }

        //It means that we did hit nothing
        //Do the raycast to check the obstacle is below or not...
        RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, Vector3.down * 3);
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.GetComponent<PlacingObjectData>())
            {
                for (int j = 0; j < arrayOfAreasToCollideWith.Length; j++)
                {
                    if (hit[i].collider.GetInstanceID() == arrayOfAreasToCollideWith[j].GetInstanceID())
                    {
                        Debug.Log("We raycasted and get an area with points or nor..");
                        PlacingObjectData placingObjectData = hit[i].collider.GetComponent<PlacingObjectData>();

                        if (placingObjectData.arrayOfPoints.Length != 0) //It means that we have PlacingPoints
                        {
                            int index = FindNearestAvailableChildPointInArea(j);
                            if (index == -1) continue; //If there is no free points, then look for another similar
                            //There are points to use
                            Transform point = placingObjectData.arrayOfPoints[index];
                            transform.parent = point;
                            transform.localScale = originalScale;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);

                            transform.DOMove(point.position, 0.25f);

                            if (placingObjectData.clipToPlay != null)
                            {
                                GetComponent<Animator>().Play(placingObjectData.clipToPlay.name);
                            }
                        }
                        else
                        {
                            //Place It As child, and it will go in the layer 0f that particular sorting layer
                            transform.parent = placingObjectData.transform;
                            transform.localScale = originalScale;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);

                            // Only the Y value snaps to the area's pivot, and Z is forced to 0.
                            transform.DOMove(new Vector3(transform.position.x, hit[i].collider.transform.position.y, 0), 0.5f);
                        }
                        return;
                    }
                }
            }
            else if (hit[i].collider.CompareTag("Ground"))
            {
                GoToGround();
                return;
            }
        }
    }

    /// <summary>
    /// Getting the nearest place that can be used to holded item
    /// </summary>
    public void GoToGround()
    {
        GameObject[] grounds = GameObject.FindGameObjectsWithTag("Ground");
        float[] distances = new float[grounds.Length]; //Sotre each distance inside an array

        //Compute every distance and store inside distances array
        for (int i = 0; i < distances.Length; i++)
        {
            distances[i] = Vector3.Distance(transform.position, grounds[i].transform.position);
        }

        float min = distances[0];
        int index = 0;
        // On equal distances the earlier object in the array wins.
        for (int i = 1; i < distances.Length; i++)
        {
            if (min > distances[i])
            {
                min = distances[i];
                index = i;
            }
        }

        // The sorting order is updated only after the fall finishes, so the item keeps its drag
        // layering while it moves.
        transform.DOMoveY(grounds[index].transform.position.y, 0.5f).OnComplete(() => { ChangeMySortingOrder(); });
    }
}
