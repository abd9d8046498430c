namespace AssemblyCSharp.Game
{
	/// <summary>
	/// Special behaviour class of a skill. Skills that set none stay NORMAL; SPECIAL skills are left out of the skill-fight statistics.
	/// </summary>
	public enum SkillStyle
	{
		/// <summary>An ordinary skill (the default of SkillBase).</summary>
		NORMAL = 0,
		/// <summary>A skill with its own rules (traps, Rocket, Spell Reflect, ...).</summary>
		SPECIAL = 1,
		/// <summary>Chewing gum trap.</summary>
		CHEWING_GUM = 2,
		/// <summary>Spreads to other snails (Infection, Fire).</summary>
		INFECTION = 3,
		/// <summary>A skill cast back at its caster (Intimidation revenge); not reflected again.</summary>
		REVENGE = 4,
		/// <summary>A revenge of a revenge; Spell Reflect expires on it.</summary>
		SECONDREVENGE = 5
	}
}
