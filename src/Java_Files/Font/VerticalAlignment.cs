/// <summary>
/// Vertical alignment of a TLabel's lines.
/// </summary>
public enum VerticalAlignment
{
	/// <summary>Lines hang below the label position.</summary>
	TOP = 0,
	/// <summary>Lines are centred on the label position.</summary>
	CENTER = 1,
	/// <summary>Lines stand above the label position.</summary>
	BOTTOM = 2
}
