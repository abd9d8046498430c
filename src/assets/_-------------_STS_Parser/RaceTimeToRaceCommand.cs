/*
 * Parses the first argument as an invariant-culture float, for example "2.5", and stores it as the
 * current race's TimeToRace.
 */
namespace AssemblyCSharp.StsParser
{
	public class RaceTimeToRaceCommand : CommandBase
	{
		public RaceTimeToRaceCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo.CurrentRaceInfo.TimeToRace = float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture);
		}

	}
}
