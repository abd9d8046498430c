namespace AssemblyCSharp.StsParser
{
	public class GlobalSaveRacesCommand : IStsCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.GlobalSaveRacesCommand"/> class.
		/// </summary>
		public GlobalSaveRacesCommand ()
		{

		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			// Saves RacesDB as it stands; unlike saveTournaments, nothing is taken from
			// TournamentControl first.
			DBObj.RacesDB.getInstance ().save ();
		}
	}
}
