/*
 * Sets the current race's MapId from the first argument parsed as an integer with the current
 * culture.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceMapIdCommand : CommandBase
    {
        public RaceMapIdCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.MapId = int.Parse(args[0]);
        }
    }
}
