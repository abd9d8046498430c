/*
 * Selects the race that later parser commands write to, after resetting the player to its default.
 * A missing argument or id 0 selects the default race itself. Any other id selects the
 * tournament's race with that id, created as a clone of the default race on first use.
 */
using System;

namespace AssemblyCSharp.StsParser
{
	public class RaceSwitchCommand : CommandBase
	{
		public RaceSwitchCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo.resetPlayerToDefault ();

			int newRaceId = 0;
			// Int32.Parse throws on non-numeric or empty text, and a negative id is stored like
			// any other nonzero id.
			if(args.Length > 0)
				newRaceId = Int32.Parse(args[0]);

			if(newRaceId == 0)
				WorkInfo.CurrentRaceInfo = WorkInfo.DefaultRaceInfo;
			else
			{
				//first use to create a race
				if (!WorkInfo.CurrentTournamentInfo.Races.ContainsKey (newRaceId))
					WorkInfo.CurrentTournamentInfo.Races [newRaceId] = (WorkInfo.DefaultRaceInfo.Clone() as RaceInfo);

				WorkInfo.CurrentRaceInfo = WorkInfo.CurrentTournamentInfo.Races [newRaceId];
			}

			return;
		}

	}
}
