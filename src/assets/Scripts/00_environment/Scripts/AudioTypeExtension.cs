/// <summary>
/// Maps an audio category to a tag string. DEFAULT, and any value outside the named cases, gives
/// "Untagged".
/// </summary>
public static class AudioTypeExtension
{
    public static string getTag(AudioType type)
    {
        switch (type)
        {
            case AudioType.MUSIC: return "v_Music";
            case AudioType.EFFECTS: return "v_Effects";
            default: return "Untagged";
        }
    }
}
