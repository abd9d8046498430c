/*
 * Sets the current race's FieldLength from the first argument parsed as an integer, so fractions
 * throw.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceFieldLengthCommand : CommandBase
    {
        public RaceFieldLengthCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.FieldLength = int.Parse(args[0]);
        }
    }
}
