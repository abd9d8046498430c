/// <summary>
/// Colour of the bitmap font (one TibDatabase each in TFontRepository); STS parses it by name or number.
/// </summary>
public enum TFontType
{
	/// <summary>Black.</summary>
	Black = 0,
	/// <summary>Green.</summary>
	Green = 1,
	/// <summary>Red.</summary>
	Red = 2,
	/// <summary>White.</summary>
	White = 3,
	/// <summary>The default font of a TCharacter: the black one, as TLabel's default.</summary>
	STANDARD = Black
}
