/*
 * Parses the first argument as an invariant-culture float and stores it as the move time for the
 * current race's start enemy name.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceStartEnemyNameMoveTimeCommand : CommandBase
    {
        public RaceStartEnemyNameMoveTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartEnemyNameMoveTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
