using UnityEngine;

/// <summary>
/// A glass the juicer fills: its liquid sprite grows in height up to liquidWidth.
/// </summary>
public class GlassData : MonoBehaviour {
	public SpriteRenderer myLiquidRenderer;
	// The liquid's height when the glass is full.
	public float liquidWidth;

	public void ResetData () {
		myLiquidRenderer.size = new Vector2 (myLiquidRenderer.size.x, 0f);
	}
}
