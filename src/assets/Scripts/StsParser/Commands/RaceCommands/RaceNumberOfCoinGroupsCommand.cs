/*
 * Sets the current race's NumberOfCoinGroups from the first argument parsed as an integer;
 * non-numeric text throws.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceNumberOfCoinGroupsCommand : CommandBase
    {
        public RaceNumberOfCoinGroupsCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.NumberOfCoinGroups = int.Parse(args[0]);
        }
    }
}
