/*
 * Log levels; SnailConsole maps ERROR and WARNING to matching Unity calls.
 */
namespace AssemblyCSharp.Debug
{
	public enum Severity
	{
		NONE,
		DEBUG,
		WARNING,
		ERROR
	}
}
