/*
 * Sets the current player's PumpMin from the first argument parsed as an integer with the current
 * culture.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerPumpMinCommand : CommandBase
    {
        public PlayerPumpMinCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.PumpMin = int.Parse(args[0]);
        }
    }
}
