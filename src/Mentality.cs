/*
 * Declares a two-member enum whose values are explicitly 0 and 1.
 */
namespace AssemblyCSharp.Game
{
	public enum Mentality
	{
		BALSZ = 0,
		FAGGOT = 1
	}
}
