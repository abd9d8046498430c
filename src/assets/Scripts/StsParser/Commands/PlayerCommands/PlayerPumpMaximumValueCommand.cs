/*
 * Stores the first argument, parsed as an invariant-culture float, as the current player's
 * PumpMaximumValue, separate from the integer PumpMax.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerPumpMaximumValueCommand : CommandBase
    {
        public PlayerPumpMaximumValueCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.PumpMaximumValue = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
