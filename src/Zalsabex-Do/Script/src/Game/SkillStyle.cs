/*
 * Six skill style values, numbered 0 to 5, in the game namespace.
 */
namespace AssemblyCSharp.Game
{
	public enum SkillStyle
	{
		NORMAL = 0,
		SPECIAL = 1,
		CHEWING_GUM = 2,
		INFECTION = 3,
		REVENGE = 4,
		SECONDREVENGE = 5
	}
}
