// Stand-in for UnityEngine.Texture (Unity is not available here): a size; no pixels are loaded.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}
}
