/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * CoinTime value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCoinTimeCommand : CommandBase
    {
        public RaceCoinTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CoinTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
