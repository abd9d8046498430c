/// <summary>
/// Five start modes, NONE (0) to TUTORIAL (4), each with an explicit integer value.
/// </summary>
public enum RaceStartMode
{
	NONE = 0,
	NEW = 1,
	FROM_MENU = 2,
	RESTART = 3,
	TUTORIAL = 4
}
