using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.StsParser
{
	public class GlobalSaveTournamentsCommand : IStsCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.GlobalSaveTournamentsCommand"/> class.
		/// </summary>
		public GlobalSaveTournamentsCommand ()
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			TournamentControl tournCon = TournamentControl.getInstance();
			TournamentsDB tournDB = TournamentsDB.getInstance ();
			// The data is handed over from TournamentControl right before save, so the save
			// reflects TournamentControl at this line of the script.
			tournDB.setTournamentData (tournCon.Tournaments);
			tournDB.save ();
		}
	}
}
