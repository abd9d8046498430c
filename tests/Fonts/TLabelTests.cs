using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests.Fonts
{
	/// <summary>
	/// TLabel lays its text out from the bitmap font's UV table (src/Resources/snailuv.txt) into one mesh per font and builder id.
	/// </summary>
	public class TLabelTests : GameTest
	{
		public TLabelTests()
		{
			Example.Host.Start();
			// The font repository is a game singleton whose objects the stand-in's reset has just destroyed: start it anew.
			typeof(TFontRepository).GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		static TLabel Label(string text, Vector3 position)
		{
			GameObject go = new GameObject("label");
			go.transform.position = position;
			TLabel label = go.AddComponent<TLabel>();
			label.FontType = TFontType.White;
			label.Text = text;
			return label;
		}

		static Mesh Draw(TLabel label)
		{
			StandIn.Frame();
			StandIn.Frame();
			return label.getMeshBuilderObject().GetComponent<MeshFilter>().sharedMesh;
		}

		/// The table's rectangle of a glyph as a quad's four UVs (top-left, bottom-left, top-right, bottom-right).
		static Vector2[] GlyphUVs(int x1, int y1, int x2, int y2)
		{
			float u = x1 / 1024f, v = (1024 - y1) / 1024f, w = (x2 - x1) / 1024f, h = (y1 - y2) / 1024f;
			return new[] { new Vector2(u, v + h), new Vector2(u, v), new Vector2(u + w, v + h), new Vector2(u + w, v) };
		}

		static void Near(float expected, float actual)
		{
			Assert.InRange(actual, expected - 0.001f, expected + 0.001f);
		}

		[Fact]
		public void TextBecomesOneQuadPerCharacterWithTheTablesUVsCentred()
		{
			TLabel label = Label("AB", new Vector3(10f, 5f, 0f));
			label.HorizontalAlignment = HorizontalAlignment.CENTER;
			label.RenderQueue = 3500;
			Mesh mesh = Draw(label);
			Assert.Equal(3500, label.getMeshBuilderObject().renderer.material.renderQueue);

			Assert.Equal(8, mesh.vertices.Length);
			Assert.Equal(12, mesh.triangles.Length);
			// snailuv.txt: "A (306 406) (372 306)", "B (408 406) (464 306)"
			Vector2[] expected = GlyphUVs(306, 406, 372, 306).Concat(GlyphUVs(408, 406, 464, 306)).ToArray();
			for (int i = 0; i < 8; i++)
			{
				Near(expected[i].x, mesh.uv[i].x);
				Near(expected[i].y, mesh.uv[i].y);
			}
			// A is 0.66 wide, B 0.56 (width over height): the line of 1.22 is centred on x = 10, its base at y = 5.
			Near(10f - 0.61f, mesh.vertices[1].x);
			Near(10f - 0.61f + 0.66f, mesh.vertices[5].x);
			Near(10f + 0.61f, mesh.vertices[7].x);
			Near(5f, mesh.vertices[1].y);
			Near(6f, mesh.vertices[0].y);
		}

		[Fact]
		public void WrappedTextBreaksAtWordsStartsEachLineAtTheLeftEdgeAndKeepsOneQuadPerCharacter()
		{
			TLabel label = Label("ab cd ef", Vector3.zero);
			label.HorizontalAlignment = HorizontalAlignment.LEFT;
			label.VerticalAlgnment = VerticalAlignment.TOP;
			label.WrapMode = WrapMode.LENGTH;
			label.WrapSize = 5;
			Mesh mesh = Draw(label);

			// "ab cd" and "ef": seven quads; each line's first glyph at x = 0, the second line 0.5 (half the size) lower.
			Assert.Equal(7 * 4, mesh.vertices.Length);
			List<Vector3> lineStarts = Enumerable.Range(0, 7).Select(q => mesh.vertices[q * 4 + 1]).Where(v => Mathf.Abs(v.x) < 0.001f).ToList();
			Assert.Equal(2, lineStarts.Count);
			Near(-0.5f, lineStarts[0].y);
			Near(-1f, lineStarts[1].y);

			label.Text = "gh ij kl";
			StandIn.Frame();
			Assert.Equal(7 * 4, label.getMeshBuilderObject().GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		}

		[Fact]
		public void AWrappedLineCountsTheSpaceBetweenItsWords()
		{
			List<TCharacter> text = "ab cd".Select(c => new TCharacter(c, TFontType.White)).ToList();

			// ab (0.98) and cd (0.96) fit in 2 only without the space (0.5) between them
			Assert.Equal(new[] { "ab", "cd" }, WrapUtility.wrapByTextWidth(text, 2).Select(line => new string(line.Select(c => c.Character).ToArray())));
		}

		[Fact]
		public void DeletedMeshBuilderTakesItsTextAwayAndTheNextDrawMakesAFreshOne()
		{
			TLabel label = Label("card 1", Vector3.zero);
			label.MeshBuilderRenderId = "card";
			Draw(label);
			Assert.NotNull(GameObject.Find("cardWhite"));

			TFontRepository.getInstance().DeleteMeshBuilders("cardWhite");
			Assert.Null(GameObject.Find("cardWhite"));
			Assert.Null(label.getMeshBuilderObject());

			label.Text = "card 2";
			Assert.Equal(6 * 4, Draw(label).vertices.Length);
		}

		[Fact]
		public void CharacterMissingFromTheTableIsReportedAndStopsTheDraw()
		{
			TLabel label = Label("A\u00e9", Vector3.zero);
			StandIn.Frame();

			Assert.Contains("[Error] Missing UV database entry: \u00e9", output.ToString());
			Assert.Contains(StandIn.Exceptions, e => e is KeyNotFoundException);
		}
	}
}
