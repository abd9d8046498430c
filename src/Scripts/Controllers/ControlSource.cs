/// <summary>
/// Who drives a player of a race (STS "controlled_by H|A|M").
/// </summary>
public enum ControlSource
{
	/// <summary>The local player.</summary>
	HUMAN = 0,
	/// <summary>The computer.</summary>
	AI = 1,
	/// <summary>A remote player.</summary>
	MULTIPLAYER = 2
}
