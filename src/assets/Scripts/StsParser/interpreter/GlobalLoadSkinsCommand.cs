using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.StsParser
{
	public class GlobalLoadSkinsCommand : IStsCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.GlobalLoadSkinsCommand"/> class.
		/// </summary>
		public GlobalLoadSkinsCommand ()
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			// Arguments are ignored; loads into the SkinsDB singleton shared by all interpreters.
			SkinsDB.getInstance ().load ();
		}
	}
}
