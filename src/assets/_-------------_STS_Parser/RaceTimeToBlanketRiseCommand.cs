/*
 * Stores the first argument as the current race's TimeToBlanketRise. It is parsed with invariant
 * culture, so "1.5" reads as 1.5 whatever the system locale.
 */
namespace AssemblyCSharp.StsParser
{
	public class RaceTimeToBlanketRiseCommand : CommandBase
	{
		public RaceTimeToBlanketRiseCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo.CurrentRaceInfo.TimeToBlanketRise = float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture);
		}

	}
}
