// Stand-in for UnityEngine.MeshRenderer (Unity is not available here): a Renderer for a MeshFilter's mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
