using UnityEngine;

/// <summary>
/// A font's glyph table: the atlas rectangle of each character and the material that shows the atlas.
/// </summary>
public interface IUVDatabase
{
	/// <summary>
	/// Returns the atlas rectangle of the glyph with the given id (the character as a string).
	/// </summary>
	UVUtility getUV(string Id);

	/// <summary>
	/// Returns the material the glyphs of this font are drawn with.
	/// </summary>
	Material getMaterial();
}
