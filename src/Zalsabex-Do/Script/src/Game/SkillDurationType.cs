namespace AssemblyCSharp.Game
{
	/// <summary>
	/// How a skill's effect runs out.
	/// </summary>
	public enum SkillDurationType
	{
		/// <summary>Lasts for a time.</summary>
		TIME_BASED = 0,
		/// <summary>Lasts for a number of pushes.</summary>
		PUSH_BASED = 1,
		/// <summary>Acts once.</summary>
		INSTANT = 2,
		/// <summary>Always on.</summary>
		PASSIVE = 3
	}
}
