/// <summary>
/// Category of a sound played through AudioClipRepository (the project's own, not UnityEngine.AudioType).
/// </summary>
public enum AudioType
{
	/// <summary>Uncategorised.</summary>
	DEFAULT = 0,
	/// <summary>Music.</summary>
	MUSIC = 1,
	/// <summary>Sound effects.</summary>
	EFFECTS = 2
}
