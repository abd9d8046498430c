// Stand-in for UnityEngine.RenderSettings (Unity is not available here): holds the scene's render switches.
namespace UnityEngine
{
	public sealed class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
