// Stand-in for UnityEngine.TransparencySortMode (Unity is not available here): how a camera sorts transparent objects.
namespace UnityEngine
{
	public enum TransparencySortMode
	{
		Default = 0,
		Perspective = 1,
		Orthographic = 2
	}
}
