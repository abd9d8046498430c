/*
 * Selects the tournament that later commands write to, after resetting the current race to its
 * default. A missing, blank or 0 id selects the default tournament. Any other id selects the
 * FinalTournamentInfo entry for that id, created as a clone of the default tournament on first
 * use.
 */
using System;

namespace AssemblyCSharp.StsParser
{
	public class TournamentSwitchCommand : CommandBase
	{
		public TournamentSwitchCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			//reset current race to default
			WorkInfo.resetRaceToDefault ();

			int newTournamentId = 0;
			// Whitespace-only arguments count as absent here, so they select the default rather
			// than reaching Int32.Parse.
			if(args.Length > 0 && args[0].Trim() != string.Empty)
				newTournamentId= Int32.Parse(args[0]);

			if(newTournamentId == 0)
				WorkInfo.CurrentTournamentInfo = WorkInfo.DefaultTournamentInfo;
			else
			{
				if(!WorkInfo.FinalTournamentInfo.ContainsKey(newTournamentId))
					WorkInfo.FinalTournamentInfo[newTournamentId] = (WorkInfo.DefaultTournamentInfo.Clone() as TournamentInfo);
				
				WorkInfo.CurrentTournamentInfo = WorkInfo.FinalTournamentInfo[newTournamentId];
			}

			return;
		}
	}
}
