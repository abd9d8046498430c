/*
 * Parses the first argument as an invariant-culture float, for example "0.75", and stores it as
 * the current race's DistanceBetweenCoins.
 */
namespace AssemblyCSharp.StsParser
{
	public class RacedistanceBetweenCoinsCommand : CommandBase
	{
		public RacedistanceBetweenCoinsCommand(TournamentWorkInfo info) : base(info)
		{
		}

		public override void execute (string[] args)
		{
			WorkInfo.CurrentRaceInfo.DistanceBetweenCoins = float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture);
		}

	}
}
