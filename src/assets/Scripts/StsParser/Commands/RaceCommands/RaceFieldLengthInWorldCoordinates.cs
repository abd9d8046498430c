/*
 * Sets the current race's field length in world coordinates from an integer argument, so text like
 * "2.5" throws a FormatException.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceFieldLengthInWorldCoordinatesCommand : CommandBase
    {
        public RaceFieldLengthInWorldCoordinatesCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.FieldLengthInWorldCoordinates = int.Parse(args[0]);
        }
    }
}
