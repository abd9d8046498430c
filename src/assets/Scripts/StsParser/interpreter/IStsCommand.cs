namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// One command of the STS tournament script language, as the <see cref="StsInterpreter"/> registers it by name.
	/// </summary>
	public interface IStsCommand
	{
		/// <summary>
		/// Executes the command with the arguments that followed its name on the script line.
		/// </summary>
		/// <param name="args">Arguments, quotes already stripped.</param>
		void execute (string[] args);
	}
}
