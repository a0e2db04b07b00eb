/// <summary>
/// Serializable so it can be stored with the saved state; both fields are indices, not references.
/// </summary>
[System.Serializable]
public struct serializationInfo
{
	public int childIndex; // object index position in the scene
	public int parentIndex; // which object is parent
}
