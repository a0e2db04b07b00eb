/*
 * Turns a horizontal drag on this handle into a change of SeaBg. The handle's x is clamped between
 * lowerLimit and higherLimit. Each frame, its distance from lowerLimit either scales SeaBg (red),
 * or pulls it left (yellow) or down (green) from its starting position. Only the first set flag,
 * in that order, takes effect. CameraController.stop stays true while the mouse is held on the
 * handle.
 */
using UnityEngine;

public class ControllerObject : MonoBehaviour
{
    public float lowerLimit, higherLimit;
    Camera myCamera;
    Vector3 location;
    public Transform SeaBg;
    Vector3 startingPosition;
    public bool redController;
    public bool yellowController;
    public bool greenController;

    void Start()
    {
        myCamera = Camera.main;
        if (SeaBg != null)
            startingPosition = SeaBg.position;
    }

    void OnMouseDown()
    {
        CameraController.stop = true;
    }

    void Update()
    {
        if (redController)
        {
            // Shrinks by a quarter per unit: 2 units from lowerLimit gives 1 - 2/4 = 0.5.
            float scale = 1 - Mathf.Abs(lowerLimit - transform.position.x) / 4f;
            SeaBg.localScale = new Vector3(scale, scale, 1);
        }
        else if (yellowController)
        {
            float tempX = startingPosition.x - (Mathf.Abs(lowerLimit - transform.position.x));
            SeaBg.position = new Vector3(tempX, SeaBg.position.y, 1);
        }
        else if (greenController)
        {
            float tempY = startingPosition.y - (Mathf.Abs(lowerLimit - transform.position.x));
            SeaBg.position = new Vector3(SeaBg.position.x, tempY, 1);
        }
    }

    void OnMouseDrag()
    {
        location = myCamera.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(Mathf.Clamp(location.x, lowerLimit, higherLimit), transform.position.y, 0);
    }

    void OnMouseUp()
    {
        CameraController.stop = false;
    }
}
