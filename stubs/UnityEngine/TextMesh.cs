// Stand-in for UnityEngine.TextMesh (Unity is not available here): holds its text; nothing is drawn.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}
}
