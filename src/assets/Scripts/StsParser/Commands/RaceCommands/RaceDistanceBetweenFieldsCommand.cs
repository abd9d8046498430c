/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * distance between fields.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceDistanceBetweenFieldsCommand : CommandBase
    {
        public RaceDistanceBetweenFieldsCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.DistanceBetweenFields = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
