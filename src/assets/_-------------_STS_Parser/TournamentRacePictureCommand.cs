/*
 * Stores the first argument as the current tournament's DefaultOpenRacePictureUrl; an empty args
 * array throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentRacePictureCommand : CommandBase
	{
		public TournamentRacePictureCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.DefaultOpenRacePictureUrl = args[0];
		}

	}
}
