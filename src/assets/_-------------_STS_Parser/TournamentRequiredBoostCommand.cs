/*
 * Parses the first argument as an int, for example "3", into the tournament's RequiredBoost;
 * non-numeric text throws.
 */
using System;

namespace AssemblyCSharp.StsParser
{
	public class TournamentRequiredBoostCommand : CommandBase
	{
		public TournamentRequiredBoostCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo. CurrentTournamentInfo.RequiredBoost = Int32.Parse(args[0]);
		}

	}
}
