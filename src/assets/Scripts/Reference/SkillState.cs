namespace AssemblyCSharp.Reference
{
	/// <summary>
	/// Where a skill's prefab lives: selects the Prefabs/Skills/onField/ or onSnail/ folder.
	/// </summary>
	public enum SkillState
	{
		/// <summary>Lying on the race field (traps).</summary>
		ONFIELD = 0,
		/// <summary>Attached to a snail.</summary>
		ONSNAIL = 1
	}
}
