/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * fading time.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceFadingTimeCommand : CommandBase
    {
        public RaceFadingTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.FadingTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
