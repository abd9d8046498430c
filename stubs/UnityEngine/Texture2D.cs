// Stand-in for UnityEngine.Texture2D (Unity is not available here): a sized, blank texture.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		/// A blank texture (missing art), 1 x 1.
		internal Texture2D() : this(1, 1)
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			name = "";
		}
	}
}
