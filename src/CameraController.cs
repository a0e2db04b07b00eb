using UnityEngine;

/// <summary>
/// Pans the camera along x when the scene itself is dragged. Items and tap objects set stop while
/// they hold the pointer, so their drags do not move the view.
/// </summary>
public class CameraController : MonoBehaviour {
	public static bool stop;
	// Half the camera's height in world units; dragged items are kept within it.
	public static float maxHeight;

	public float minX, maxX;

	Camera myCamera;
	Vector3 lastPointer;

	void Awake () {
		myCamera = GetComponent<Camera> ();
		maxHeight = myCamera.orthographicSize;
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			lastPointer = Input.mousePosition;
		} else if (Input.GetMouseButton (0)) {
			if (!stop) {
				// The scene follows the finger, so the camera moves the other way.
				float moveX = (lastPointer.x - Input.mousePosition.x) * 2f * myCamera.orthographicSize / Screen.height;
				transform.position = new Vector3 (Mathf.Clamp (transform.position.x + moveX, minX, maxX), transform.position.y, transform.position.z);
			}
			lastPointer = Input.mousePosition;
		}
	}
}
