/*
 * Stores the first argument as the current tournament's PictureUrl; an empty args array throws.
 */
namespace AssemblyCSharp.StsParser
{
	public class TournamentPictureUrlCommand : CommandBase
	{
		public TournamentPictureUrlCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.PictureUrl = args[0];
		}

	}
}
