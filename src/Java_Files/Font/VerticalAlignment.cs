/// <summary>
/// Vertical alignment choices with fixed numbers: TOP, CENTER, BOTTOM.
/// </summary>
public enum VerticalAlignment
{
    TOP = 0,
    CENTER = 1,
    BOTTOM = 2
}
