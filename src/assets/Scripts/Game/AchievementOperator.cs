namespace AssemblyCSharp.Game
{
	/// <summary>
	/// How an AchievementItem compares a statistic with its value.
	/// </summary>
	public enum AchievementOperator
	{
		/// <summary>Met while the statistic is above the value.</summary>
		SMALLER = 0,
		/// <summary>Met when the statistic equals the value.</summary>
		EQUALS = 1,
		/// <summary>Met while the statistic is below the value.</summary>
		GREATER = 2
	}
}
