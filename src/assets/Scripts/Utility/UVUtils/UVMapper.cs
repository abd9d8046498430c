using System;
using UnityEngine;

namespace AssemblyCSharp.UVUtils
{
	/// <summary>
	/// Shows one picture of a texture atlas on a mesh by moving the mesh's UVs onto the picture's rectangle.
	/// </summary>
	[Serializable]
	public class UVMapper
	{
		/// <summary>
		/// Maps the mesh's UVs onto the given atlas picture. The atlas size is the size of the main texture of
		/// the object's material (<see cref="UVUtility.DEFAULT_ATLAS_WIDTH"/> x <see cref="UVUtility.DEFAULT_ATLAS_HEIGHT"/>
		/// while it has none); the mesh's UVs keep their layout and are scaled from their current extent onto the picture,
		/// so the mapper can be called again with another picture.
		/// </summary>
		/// <param name="image">The picture's rectangle on the atlas.</param>
		/// <param name="mesh">The mesh whose UVs are set.</param>
		/// <param name="gameObject">The object that shows the mesh; its material gives the atlas size.</param>
		public void RecalculateUVs(AtlasImagePosition image, Mesh mesh, GameObject gameObject)
		{
			int atlasWidth = UVUtility.DEFAULT_ATLAS_WIDTH;
			int atlasHeight = UVUtility.DEFAULT_ATLAS_HEIGHT;
			Renderer renderer = gameObject.renderer;
			if (renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.mainTexture != null
				&& renderer.sharedMaterial.mainTexture.width > 0 && renderer.sharedMaterial.mainTexture.height > 0)
			{
				atlasWidth = renderer.sharedMaterial.mainTexture.width;
				atlasHeight = renderer.sharedMaterial.mainTexture.height;
			}

			UVUtility picture = new UVUtility().setPixelsInWindowCoordinate(
				Mathf.RoundToInt(image.XPos), Mathf.RoundToInt(image.YPos),
				Mathf.RoundToInt(image.Width), Mathf.RoundToInt(image.Height), atlasWidth, atlasHeight);

			Vector2[] uvs = mesh.uv;
			if (uvs == null || uvs.Length == 0)
			{
				return;
			}

			Vector2 min = uvs[0];
			Vector2 max = uvs[0];
			foreach (Vector2 uv in uvs)
			{
				min = new Vector2(Math.Min(min.x, uv.x), Math.Min(min.y, uv.y));
				max = new Vector2(Math.Max(max.x, uv.x), Math.Max(max.y, uv.y));
			}

			Vector2[] mapped = new Vector2[uvs.Length];
			for (int i = 0; i < uvs.Length; i++)
			{
				float u = max.x > min.x ? (uvs[i].x - min.x) / (max.x - min.x) : 0f;
				float v = max.y > min.y ? (uvs[i].y - min.y) / (max.y - min.y) : 0f;
				mapped[i] = new Vector2(picture.NormalizedUV.x + u * picture.NormalizedSize.x,
					picture.NormalizedUV.y + v * picture.NormalizedSize.y);
			}
			mesh.uv = mapped;
		}
	}
}
