/*
 * Sets the current race's StarsAquired count from the first argument parsed as an integer with the
 * current culture.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceSetStarsAquiredCommand : CommandBase
    {
        public RaceSetStarsAquiredCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StarsAquired = int.Parse(args[0]);
        }
    }
}
