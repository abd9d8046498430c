// Stand-in for UnityEngine.TextAlignment (Unity is not available here): how lines of text align.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}
}
