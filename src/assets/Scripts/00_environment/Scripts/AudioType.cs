/// <summary>
/// Three audio categories, DEFAULT, MUSIC and EFFECTS, numbered 0 to 2.
/// </summary>
public enum AudioType
{
    DEFAULT = 0,
    MUSIC = 1,
    EFFECTS = 2
}
