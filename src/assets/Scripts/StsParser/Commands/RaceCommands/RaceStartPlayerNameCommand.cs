/*
 * Stores the first argument unchanged as the current race's start player name; further arguments
 * are ignored.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceStartPlayerNameCommand : CommandBase
    {
        public RaceStartPlayerNameCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartPlayerName = args[0];
        }
    }
}
