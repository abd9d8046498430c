/*
 * Stores the first argument unchanged as the current tournament's DefaultLockedBossRacePictureUrl;
 * an empty args array throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentLockedBossRacePictureUrlCommand : CommandBase
	{
		public TournamentLockedBossRacePictureUrlCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.DefaultLockedBossRacePictureUrl = args[0];
		}

	}
}
