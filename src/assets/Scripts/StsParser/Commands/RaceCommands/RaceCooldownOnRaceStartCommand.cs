/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * cooldown at race start.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCooldownOnRaceStartCommand : CommandBase
    {
        public RaceCooldownOnRaceStartCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CooldownOnRaceStart = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
