namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// Ignores its arguments.
	/// </summary>
	public class GlobalLoadRacesCommand : IStsCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.GlobalLoadRacesCommand"/> class.
		/// </summary>
		public GlobalLoadRacesCommand ()
		{

		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			// Tournaments is assigned from TournamentControl before load is called; keep this
			// order so load runs with the current set.
			DBObj.RacesDB.getInstance ().Tournaments = TournamentControl.getInstance ().Tournaments;
			DBObj.RacesDB.getInstance ().load ();

		}
	}
}
