/*
 * Stores the first argument unchanged as the current race's start enemy name; further arguments
 * are ignored.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceStartEnemyNameCommand : CommandBase
    {
        public RaceStartEnemyNameCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartEnemyName = args[0];
        }
    }
}
