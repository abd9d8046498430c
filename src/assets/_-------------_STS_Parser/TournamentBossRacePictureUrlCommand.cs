/*
 * Stores the first argument as the current tournament's DefaultBossRacePictureUrl; an empty args
 * array throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentBossRacePictureUrlCommand : CommandBase
	{
		public TournamentBossRacePictureUrlCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.DefaultBossRacePictureUrl = args[0];
		}

	}
}
