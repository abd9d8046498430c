// Stand-in for UnityEngine.BoxCollider (Unity is not available here): a Collider with no geometry.
namespace UnityEngine
{
	/// <summary>
	/// Lacks Unity's center and size.
	/// </summary>
	public class BoxCollider : Collider
	{
	}
}
