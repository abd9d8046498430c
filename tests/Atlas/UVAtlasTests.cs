/*
 * Sets a mesh's UVs from a rectangle on a 2048 × 1024 atlas, given in pixels from the atlas's
 * top-left corner, and checks them; then it sets a second rectangle in place of the first. The
 * quad's UVs start as the whole texture in the order bottom-left, bottom-right, top-left,
 * top-right, so uv[0] is the picture's bottom-left corner and uv[3] its top-right.
 */
using AssemblyCSharp.UVUtils;
using UnityEngine;
using Xunit;

namespace Tests.Atlas
{
	/// <summary>
	/// Pictures of a texture atlas shown on a mesh (UVSetter / UVUtils.UVMapper), as the buttons, stars and signs use them.
	/// </summary>
	public class UVAtlasTests : GameTest
	{
		[Fact]
		public void PictureRectangleMeasuredFromTheAtlasTopLeftBecomesTheMeshUVsAndCanBeSwapped()
		{
			Example.Host.Start();
			GameObject sign = new GameObject("sign");
			Mesh quad = new Mesh();
			quad.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
			quad.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
			sign.AddComponent<MeshFilter>().sharedMesh = quad;
			// The material's texture size is what the pixel rectangle is divided by: 2048 across
			// and 1024 up.
			sign.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { mainTexture = new Texture2D(2048, 1024) };
			UVSetter setter = sign.AddComponent<UVSetter>();

			// Across, u = 446 / 2048 ≈ 0.2178 and 880 / 2048 ≈ 0.4297. Up, v is flipped from the
			// top: (1024 − 503 − 131) / 1024 ≈ 0.3809 at the bottom and 521 / 1024 ≈ 0.5088 at the
			// top.
			setter.SetUVs(new AtlasImagePosition { XPos = 446f, YPos = 503f, Width = 434f, Height = 131f });
			Vector2[] uv = sign.GetComponent<MeshFilter>().mesh.uv;
			Assert.Equal(446f / 2048f, uv[0].x, 4);
			Assert.Equal((1024f - 503f - 131f) / 1024f, uv[0].y, 4);
			Assert.Equal(880f / 2048f, uv[3].x, 4);
			Assert.Equal((1024f - 503f) / 1024f, uv[3].y, 4);

			// Assert.Equal on Vector2 uses Equals, which compares exactly. This rectangle gives
			// exact halves and ones, so no tolerance is needed.
			setter.SetUVs(new AtlasImagePosition { XPos = 0f, YPos = 0f, Width = 1024f, Height = 512f });
			uv = sign.GetComponent<MeshFilter>().mesh.uv;
			Assert.Equal(new Vector2(0f, 0.5f), uv[0]);
			Assert.Equal(new Vector2(0.5f, 1f), uv[3]);
		}
	}
}
