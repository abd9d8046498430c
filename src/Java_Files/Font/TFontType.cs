/// <summary>
/// Font colour variants; STANDARD has the same value as Black.
/// </summary>
public enum TFontType
{
    Black = 0,
    Green = 1,
    Red = 2,
    White = 3,
    STANDARD = Black
}
