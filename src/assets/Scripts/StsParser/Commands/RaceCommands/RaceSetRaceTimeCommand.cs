/*
 * Sets the current race's RaceTime from the first argument parsed as an integer, so fractions
 * throw.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceSetRaceTimeCommand : CommandBase
    {
        public RaceSetRaceTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.RaceTime = int.Parse(args[0]);
        }
    }
}
