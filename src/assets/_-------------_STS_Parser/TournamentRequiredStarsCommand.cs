/*
 * Parses the first argument as an int, for example "5", into the tournament's RequiredStars;
 * non-numeric text throws.
 */
using System;

namespace AssemblyCSharp.StsParser
{
	public class TournamentRequiredStarsCommand : CommandBase
	{
		public TournamentRequiredStarsCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo.CurrentTournamentInfo.RequiredStars = Int32.Parse(args[0]);
		}

	}
}
