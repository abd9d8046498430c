/*
 * Parses the first argument as an invariant-culture float and stores it as the move time for the
 * current race's start player name.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceStartPlayerNameMoveTimeCommand : CommandBase
    {
        public RaceStartPlayerNameMoveTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartPlayerNameMoveTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
