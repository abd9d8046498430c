/// <summary>
/// Enum naming three control sources, HUMAN, AI and MULTIPLAYER, numbered 0 to 2.
/// </summary>
public enum ControlSource
{
	HUMAN = 0,
	AI = 1,
	MULTIPLAYER = 2
}
