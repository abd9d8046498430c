/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's fade
 * time for the start names.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceStartNameFadeTimeCommand : CommandBase
    {
        public RaceStartNameFadeTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartNameFadeTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
