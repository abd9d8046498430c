/*
 * Four skill duration kinds, time-based, push-based, instant and passive, numbered 0 to 3.
 */
namespace AssemblyCSharp.Game
{
	public enum SkillDurationType
	{
		TIME_BASED = 0,
		PUSH_BASED = 1,
		INSTANT = 2,
		PASSIVE = 3
	}
}
