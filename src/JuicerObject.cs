/*
 * Turns a fruit in one watched slot into juice for a glass in another. Each frame, the name of the
 * child in slot 1 picks a color that tints the juice particles. A click with a glass in slot 0
 * starts the particles, tints that glass's liquid and queues the glass. Update then grows every
 * queued liquid sprite until its height reaches the glass's liquidWidth.
 */
using UnityEngine;
using System.Collections.Generic;

public class JuicerObject : MonoBehaviour {
	public Transform[] pointUnderObservation;
	public ParticleSystem juicePS;
	List<GlassData> arrayOfJuiceContainer = new List<GlassData>();
	private bool stop;
	private bool isFruitDone;
	public Color[] arrayOfColors = new Color[0];
	private Color SelectedColor;
	void Start () {
		
	}
	
	void Update () {
		// A child name that matches no case keeps the previous SelectedColor, and nothing here
		// clears isFruitDone once it is set.
		if (pointUnderObservation[1].childCount != 0) {
			isFruitDone = true;
			switch (pointUnderObservation [1].GetChild (0).name) {
			case "Fruit (1)":
				SelectedColor = arrayOfColors [0];
				break;
			case "Fruit (2)":
				SelectedColor = arrayOfColors [1];
				break;
			case "Fruit (3)":
				SelectedColor = arrayOfColors [2];
				break;
			case "Fruit (4)":
				SelectedColor = arrayOfColors [3];
				break;
			case "Fruit (5)":
				SelectedColor = arrayOfColors [4];
				break;
			case "Fruit (6)":
				SelectedColor = arrayOfColors [5];
				break;
			case "Fruit (7)":
				SelectedColor = arrayOfColors [6];
				break;
			case "Fruit (8)":
				SelectedColor = arrayOfColors [7];
				break;
			case "Fruit (9)":
				SelectedColor = arrayOfColors [8];
				break;
			}
			var TempPSMain = juicePS.main;
			// Example: a selected color of (0.5, 0.2, 0.2) gives a gradient from (0.6, 0.3, 0.3,
			// 1) to the selected color itself.
			TempPSMain.startColor = new ParticleSystem.MinMaxGradient (new Color (SelectedColor.r + 0.1f, SelectedColor.g + 0.1f, SelectedColor.b + 0.1f, 1), SelectedColor);
		}
		for (int i = 0; i < arrayOfJuiceContainer.Count; i++) {
			float tempHeight = arrayOfJuiceContainer[i].myLiquidRenderer.size.y + 0.0001f;
			arrayOfJuiceContainer[i].myLiquidRenderer.size = new Vector3 (arrayOfJuiceContainer[i].myLiquidRenderer.size.x, arrayOfJuiceContainer[i].myLiquidRenderer.size.y + 0.01f);
			// The test uses the height from before this frame's 0.01 step, and returning after a
			// removal skips the rest of the list for this frame.
			if (tempHeight >= arrayOfJuiceContainer [i].liquidWidth) {
				arrayOfJuiceContainer.RemoveAt (i);
				return;
			}
		}
	}

	void OnMouseDown(){
		if (pointUnderObservation [0].childCount != 0 && isFruitDone) {
			juicePS.Play ();
			GlassData tempGlassData = pointUnderObservation [0].GetChild (0).GetComponent<GlassData> ();
			tempGlassData.myLiquidRenderer.color = SelectedColor;
			tempGlassData.ResetData ();
			if (!arrayOfJuiceContainer.Contains (tempGlassData))
				arrayOfJuiceContainer.Add (tempGlassData);
		}
	}
}
