namespace AssemblyCSharp.Game
{
	/// <summary>
	/// Index of each attribute in AIProperties.attributeDistribution.
	/// </summary>
	public enum AttributeNumbers
	{
		/// <summary>Strength share.</summary>
		Strength = 0,
		/// <summary>Dexterity share.</summary>
		Dexterity = 1,
		/// <summary>Speed share.</summary>
		Speed = 2
	}
}
