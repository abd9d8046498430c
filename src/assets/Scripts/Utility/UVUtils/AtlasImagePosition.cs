using System;

namespace AssemblyCSharp.UVUtils
{
	/// <summary>
	/// A picture's rectangle on a texture atlas, in pixels, measured from the atlas's top-left corner
	/// (as an image editor shows it). <see cref="UVMapper"/> turns it into a mesh's UVs.
	/// </summary>
	[Serializable]
	public class AtlasImagePosition
	{
		/// <summary>
		/// Left edge, in pixels from the atlas's left side.
		/// </summary>
		public float XPos;

		/// <summary>
		/// Top edge, in pixels from the atlas's top side.
		/// </summary>
		public float YPos;

		/// <summary>
		/// Width in pixels.
		/// </summary>
		public float Width;

		/// <summary>
		/// Height in pixels.
		/// </summary>
		public float Height;
	}
}
