/*
 * Sets the current race's GuiId from the first argument parsed as an integer with the current
 * culture.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceGuiIdCommand : CommandBase
    {
        public RaceGuiIdCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.GuiId = int.Parse(args[0]);
        }
    }
}
