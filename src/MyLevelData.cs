/*
 * Serializable snapshot of a level. The per-object arrays run in parallel with one slot per saved
 * interactable, arrayOfStructure has one slot per tracked transform, and
 * arrayOfGeneratorObjectUsed has one per generator.
 */
using UnityEngine;

[System.Serializable]
public class MyLevelData {
	public float[] arrayOfPositionsX;
	public float[] arrayOfPositionsY;
	public float[] arrayOfPositionsZ;
	public int[] arrayOfBaseSortingOrder;
	public string[] arrayOfSortingLayerName;
	public string[] arrayOfCurrentAnimationClipName;
	public bool[] arrayOfIsAllowToDrag;
	public bool[] arrayOfActiveStatus;

	public int[] arrayOfGeneratorObjectUsed;
	public serializationInfo[] arrayOfStructure;

	public float CameraX;
	/// <summary>
	/// Each size must match the list it is filled from, because saving and loading index these
	/// arrays by the same positions.
	/// </summary>
	public MyLevelData(int size,int allObjectSize,int generatorSize){
		arrayOfPositionsX = new float[size];
		arrayOfPositionsY = new float[size];
		arrayOfPositionsZ = new float[size];
		arrayOfBaseSortingOrder = new int[size];
		arrayOfSortingLayerName = new string[size];
		arrayOfCurrentAnimationClipName = new string[size];
		arrayOfIsAllowToDrag = new bool[size];
		arrayOfActiveStatus = new bool[size];
		CameraX = 0f;
		arrayOfGeneratorObjectUsed = new int[generatorSize];
		arrayOfStructure = new serializationInfo[allObjectSize];
	}
}
