namespace AssemblyCSharp
{
	/// <summary>
	/// Difficulty of a skirmish race, in the order of the difficulty radio buttons.
	/// </summary>
	public enum RaceDifficulty
	{
		/// <summary>Easy opponents.</summary>
		EASY = 0,
		/// <summary>Medium opponents.</summary>
		MEDIUM = 1,
		/// <summary>Hard opponents.</summary>
		HARD = 2
	}
}
