using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Fonts
{
	/// <summary>
	/// TextBoxBehaviour, the older bitmap font: one sprite object per character, from the host's SpriteManagerDB.
	/// </summary>
	public class TextBoxTests : GameTest
	{
		[Fact]
		public void TextBecomesOneSpriteObjectPerCharacterLineByLine()
		{
			Example.Host.Start();
			GameObject go = new GameObject("textbox");
			TextBoxBehaviour box = go.AddComponent<TextBoxBehaviour>();
			box.axis = TextBoxBehaviour.Axis.Y;
			// Setting Text builds the glyph children at once, without a frame. Names are the
			// character plus its index within its line.
			box.Text = "Hi\nyou";

			Transform[] glyphs = go.transform.Cast<Transform>().ToArray();
			Assert.Equal(new[] { "H0", "i1", "y0", "o1", "u2" }, glyphs.Select(t => t.name).ToArray());
			// Each character right of the one before; the second line one size plus the line spacing (0.3) lower.
			Assert.True(glyphs[1].position.x > glyphs[0].position.x && glyphs[4].position.x > glyphs[3].position.x);
			Assert.Equal(-1.3f, glyphs[2].position.y - glyphs[0].position.y, 3);

			box.Text = "";
			// Destroys take effect at the end of a frame, so the children are counted only after
			// one.
			StandIn.Frame();
			Assert.Equal(0, go.transform.childCount);
		}
	}
}
