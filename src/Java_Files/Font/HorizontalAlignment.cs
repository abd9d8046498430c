/// <summary>
/// Horizontal alignment of a TLabel's lines.
/// </summary>
public enum HorizontalAlignment
{
	/// <summary>Lines start at the label position.</summary>
	LEFT = 0,
	/// <summary>Lines are centred on the label position.</summary>
	CENTER = 1,
	/// <summary>Lines end at the label position.</summary>
	RIGHT = 2
}
