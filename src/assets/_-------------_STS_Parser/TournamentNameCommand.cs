/*
 * Stores the first argument as the current tournament's Name; an empty args array throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentNameCommand : CommandBase
	{
		public TournamentNameCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.Name = args[0];
		}

	}
}
