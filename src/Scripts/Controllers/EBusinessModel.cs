namespace AssemblyCSharp
{
	/// <summary>
	/// Business model of the build: selects the tournament settings and the skill tables.
	/// </summary>
	public enum EBusinessModel
	{
		/// <summary>Free with in-app purchases: tournamentSettings and SkillLevel_* tables.</summary>
		Freemium = 0,
		/// <summary>Paid: tournamentSettings_premium and SkillLevel_*_premium tables.</summary>
		Premium = 1
	}
}
