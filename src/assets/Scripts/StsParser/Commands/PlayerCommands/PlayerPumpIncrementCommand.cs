/*
 * Parses the first argument as an invariant-culture float and stores it as the current player's
 * pump increment value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerPumpIncrementCommand : CommandBase
    {
        public PlayerPumpIncrementCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.PumpIncrementValue = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
