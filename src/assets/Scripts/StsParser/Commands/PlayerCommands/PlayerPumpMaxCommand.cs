/*
 * Sets the current player's PumpMax from the first argument parsed as an integer with the current
 * culture.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerPumpMaxCommand : CommandBase
    {
        public PlayerPumpMaxCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.PumpMax = int.Parse(args[0]);
        }
    }
}
