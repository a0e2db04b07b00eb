using UnityEngine;

public class ThreadRenderer : MonoBehaviour {
	public Transform[] arrayOfThreadPoints;
	LineRenderer myThreadRenderer;
	int length;
	// Use this for initialization
	void Start () {
		myThreadRenderer = GetComponent<LineRenderer> ();
		// The point count is read once, so points added later are not drawn.
		length = arrayOfThreadPoints.Length;
		myThreadRenderer.SetVertexCount(length);
	}
	
	// Update is called once per frame
	void Update () {
		// Positions are copied every frame, so the line follows moving points.
		for (int i = 0; i < length; i++) {
			myThreadRenderer.SetPosition (i, arrayOfThreadPoints [i].position);
		}
	}
}
