/// <summary>
/// Tells HUMAN (0) from AI (1), with each integer value fixed explicitly.
/// </summary>
public enum PlayerControl
{
	HUMAN = 0,
	AI = 1
}
