/*
 * Sets the current race's SkillDistance from the first argument parsed as an integer; fractional
 * text throws.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceSkillDistanceCommand : CommandBase
    {
        public RaceSkillDistanceCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.SkillDistance = int.Parse(args[0]);
        }
    }
}
