/*
 * Sets the work info's selected tournament from the first argument, parsed as an integer;
 * non-numeric text throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class GlobalSetTournamentCommand : CommandBase
	{
		public GlobalSetTournamentCommand (TournamentWorkInfo info) : base (info)
		{

		}

		public override void execute (string[] args)
		{
			this.WorkInfo.SelectedTournament = int.Parse (args [0]);
		}
	}
}
