/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * CoinShellCommingOutTime value, replacing any earlier one.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCoinShellCommingOutTimeCommand : CommandBase
    {
        public RaceCoinShellCommingOutTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CoinShellCommingOutTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
