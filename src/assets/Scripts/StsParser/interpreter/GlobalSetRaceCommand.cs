/*
 * Sets the work info's selected race from the first argument, parsed as an integer.
 */
namespace AssemblyCSharp.StsParser
{
	public class GlobalSetRaceCommand : CommandBase
	{
		public GlobalSetRaceCommand (TournamentWorkInfo info) : base (info)
		{

		}

		public override void execute (string[] args)
		{
			this.WorkInfo.SelectedRace = int.Parse (args [0]);
		}
	}
}
