/// <summary>
/// The object tag of each audio category: AudioClipRepository tags its sources with it and picks a source's volume
/// (music or effects) by that tag.
/// </summary>
public static class AudioTypeExtension
{
	/// <summary>The tag of the category: "v_Music", "v_Effects", or "Untagged" for uncategorised sounds.</summary>
	public static string getTag(AudioType type)
	{
		switch (type)
		{
			case AudioType.MUSIC:
				return "v_Music";
			case AudioType.EFFECTS:
				return "v_Effects";
			default:
				return "Untagged";
		}
	}
}
