namespace AssemblyCSharp.StsParser
{
	public class GlobalSaveSkinsCommand : IStsCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.GlobalSaveSkinsCommand"/> class.
		/// </summary>
		public GlobalSaveSkinsCommand ()
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			// Arguments are ignored; saves whatever the SkinsDB singleton holds at this point of
			// the script.
			AssemblyCSharp.DBObj.SkinsDB.getInstance ().save ();
		}
	}
}
