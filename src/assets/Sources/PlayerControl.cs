/// <summary>
/// Who drives a snail set up from a Player_Attr prefab.
/// </summary>
public enum PlayerControl
{
	/// <summary>The local player.</summary>
	HUMAN = 0,
	/// <summary>The computer.</summary>
	AI = 1
}
