using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.StsParser
{
	public class GlobalLoadTournamentsCommand : IStsCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.GlobalLoadTournamentsCommand"/> class.
		/// </summary>
		public GlobalLoadTournamentsCommand ()
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			// Arguments are ignored; acts on the TournamentsDB singleton, not on the work info.
			TournamentsDB.getInstance ().load ();
		}
	}
}
