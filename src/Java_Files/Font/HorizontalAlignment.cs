/// <summary>
/// Horizontal alignment choices with fixed numbers: LEFT, CENTER, RIGHT.
/// </summary>
public enum HorizontalAlignment
{
    LEFT = 0,
    CENTER = 1,
    RIGHT = 2
}
