/*
 * Stores the first argument as the current tournament's DefaultLockedRacePictureUrl; an empty args
 * array throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentLockedRacePictureUrlCommand : CommandBase
	{
		public TournamentLockedRacePictureUrlCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.DefaultLockedRacePictureUrl = args[0];
		}

	}
}
