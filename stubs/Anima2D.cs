// Stand-in for the Anima2D skeletal sprite plug-in: a mesh renderer that only keeps its sorting.
namespace Anima2D
{
	public class SpriteMeshInstance : UnityEngine.MonoBehaviour
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
}
