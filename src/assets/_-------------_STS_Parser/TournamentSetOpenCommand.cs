/*
 * Sets IsOpen only for "0" or "1"; any other text leaves it unchanged. OriginalIsOpen is copied
 * from IsOpen in every case.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentSetOpenCommand : CommandBase
	{
		public TournamentSetOpenCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			if (args [0] == "0")
				WorkInfo.CurrentTournamentInfo.IsOpen = false;
			if (args [0] == "1")
				WorkInfo.CurrentTournamentInfo.IsOpen = true;
			WorkInfo.CurrentTournamentInfo.OriginalIsOpen = WorkInfo.CurrentTournamentInfo.IsOpen;
		}

	}
}
