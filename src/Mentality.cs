namespace AssemblyCSharp.Game
{
	/// <summary>
	/// Personality of an AI snail (STS "mentality B|F").
	/// </summary>
	public enum Mentality
	{
		/// <summary>STS "B".</summary>
		BALSZ = 0,
		/// <summary>STS "F".</summary>
		FAGGOT = 1
	}
}
