/// <summary>
/// Whom a skill targets. OFFENSE is read under the names ATTACK (Player), DEBUFF (Rocket, SpellReflect, ActiveSkillIndicatorManager) and STALK (SnailAI).
/// </summary>
public enum SkillType
{
	/// <summary>Hurts an opponent (a debuff or trap).</summary>
	OFFENSE = 0,
	/// <summary>Helps its user (a buff).</summary>
	DEFENSE = 1,
	/// <summary>Same kind as OFFENSE.</summary>
	ATTACK = OFFENSE,
	/// <summary>Same kind as OFFENSE.</summary>
	DEBUFF = OFFENSE,
	/// <summary>Same kind as OFFENSE.</summary>
	STALK = OFFENSE
}
