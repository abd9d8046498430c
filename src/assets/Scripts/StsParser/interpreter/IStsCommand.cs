/*
 * The contract for a command: execute receives the command's arguments as strings.
 */
namespace AssemblyCSharp.StsParser
{
	public interface IStsCommand
	{
		void execute (string[] args);
	}
}
