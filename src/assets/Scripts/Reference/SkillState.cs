/*
 * Whether a skill sits on the field or on the snail, numbered 0 and 1.
 */
namespace AssemblyCSharp.Reference
{
	public enum SkillState
	{
		ONFIELD = 0,
		ONSNAIL = 1
	}
}
