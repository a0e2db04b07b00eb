using DG.Tweening;
using UnityEngine;

/// <summary>
/// A draggable item that snaps into listed areas or drops to the ground, and otherwise returns to
/// its start through ResetMe.
/// </summary>
public class SliderInteractable : Interactable
{
    private void Start()
    {
        base.Start();
    }
    public override void InteractedWith()
    {
        // The probe radius is a quarter of the sprite width. The SpriteRenderer is fetched on
        // every drop.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, GetComponent<SpriteRenderer>().bounds.size.x / 2 / 2);
        bool isTouchedGround = false;
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].GetComponent<PlacingObjectData>())
            {
                // Only areas listed in arrayOfAreasToCollideWith count.
                for (int j = 0; j < arrayOfAreasToCollideWith.Length; j++)
                {
                    if (hitColliders[i].GetInstanceID() == arrayOfAreasToCollideWith[j].GetInstanceID())
                    {
                        Debug.Log("Object is dragged inside an area");
                        PlacingObjectData placingObjectData = hitColliders[i].GetComponent<PlacingObjectData>();

                        if (placingObjectData.arrayOfPoints.Length != 0) //It means that we have PlacingPoints
                        {
                            int index = FindNearestAvailableChildPointInArea(j);
                            // A full area is skipped and the search moves on to later overlaps.
                            if (index == -1) continue; //If there is no free points, then look for another similar
                            //Plays a sound if needed
                            PlayARandomPlaceOrItemSound(placingObjectData.arrayOfObjectPlacedSounds, placingObjectData.isLoopType, placingObjectData.myAudioSource);
                            //There are points to use
                            Transform point = placingObjectData.arrayOfPoints[index];
                            // Parent, scale and rotation are restored before the move so the item
                            // sits on the point unrotated and at its original size.
                            transform.parent = point;
                            transform.localScale = originalScale;
                            transform.localRotation = originalRotation;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);

                            transform.DOMove(point.position, 0.25f);

                            if (placingObjectData.isTouchedObjectReset)
                            {
                                // In reset areas the item shrinks out and then goes back to its
                                // start through ResetMe.
                                transform.DOScale(0, 0.25f).OnComplete(() =>
                                {
                                    ResetMe();
                                });
                            }
                            if (placingObjectData.clipToPlay != null)
                            {
                                // The animator comes from the root of the point's hierarchy after
                                // reparenting.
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
            // Ground within reach, and no listed area, only fixes the sorting order, and the item
            // stays where it was dropped.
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
                            //Plays a sound if needed
                            PlayARandomPlaceOrItemSound(placingObjectData.arrayOfObjectPlacedSounds, placingObjectData.isLoopType, placingObjectData.myAudioSource);
                            //There are points to use
                            Transform point = placingObjectData.arrayOfPoints[index];
                            transform.parent = point;
                            transform.localScale = originalScale;
                            transform.localRotation = originalRotation;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);

                            transform.DOMove(point.position, 0.25f);

                            if (placingObjectData.isTouchedObjectReset)
                            {
                                transform.DOScale(0, 0.25f).OnComplete(() =>
                                {
                                    ResetMe();
                                });
                            }
                            if (placingObjectData.clipToPlay != null)
                            {
                                // The animator here is this item's own, unlike the overlap path,
                                // which uses the root's.
                                GetComponent<Animator>().Play(placingObjectData.clipToPlay.name);
                            }
                        }
                        else
                        {
                            //Place It As child, and it will go in the layer 0f that particular sorting layer
                            transform.parent = placingObjectData.transform;
                            transform.localScale = originalScale;
                            ChangeMySortingOrderAccordingToPlace(placingObjectData.getSortingOrderToPlace);

                            transform.DOMove(new Vector3(transform.position.x, hit[i].collider.transform.position.y, 0), 0.5f);
                        }
                        return;
                    }
                }
            }
            else if (hit[i].collider.CompareTag("Ground"))
            {
                // Falls to the Y level of the nearest Ground object. This needs at least one
                // Ground object to exist.
                GameObject[] grounds = GameObject.FindGameObjectsWithTag("Ground");
                float[] distances = new float[grounds.Length]; //Sotre each distance inside an array

                //Compute every distance and store inside distances array
                for (int j = 0; j < distances.Length; j++)
                {
                    distances[j] = Vector3.Distance(transform.position, grounds[j].transform.position);
                }

                float min = distances[0];
                int index = 0;
                for (int j = 1; j < distances.Length; j++)
                {
                    // On equal distances the earlier object in the array wins.
                    if (min > distances[j])
                    {
                        min = distances[j];
                        index = j;
                    }
                }

                transform.DOMoveY(grounds[index].transform.position.y, 0.5f).OnComplete(() => { ChangeMySortingOrder(); });
                return;
            }
        }
        // Reached only when nothing overlapping or below accepted the item.
        ResetMe();
    }
}
