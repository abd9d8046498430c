namespace AssemblyCSharp
{
	/// <summary>
	/// Kind of pick-up a Reward places on the race field.
	/// </summary>
	public enum RewardsOnField
	{
		/// <summary>A coin.</summary>
		COIN = 0,
		/// <summary>A star.</summary>
		STAR = 1
	}
}
