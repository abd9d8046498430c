/*
 * Stores the first argument as the current tournament's LockedPictureUrl; an empty args array
 * throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentLockedPictureUrlCommand : CommandBase
	{
		public TournamentLockedPictureUrlCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.LockedPictureUrl = args[0];
		}

	}
}
