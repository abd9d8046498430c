/// <summary>
/// How a race scene was entered; NONE until someone sets it.
/// </summary>
public enum RaceStartMode
{
	/// <summary>Not set.</summary>
	NONE = 0,
	/// <summary>A new race.</summary>
	NEW = 1,
	/// <summary>Started from the menu.</summary>
	FROM_MENU = 2,
	/// <summary>The same race again.</summary>
	RESTART = 3,
	/// <summary>The tutorial race.</summary>
	TUTORIAL = 4
}
