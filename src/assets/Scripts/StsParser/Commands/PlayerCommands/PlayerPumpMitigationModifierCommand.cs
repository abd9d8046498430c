/*
 * Parses the first argument as an invariant-culture float and stores it as the current player's
 * pump mitigation modifier, replacing any earlier value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerPumpMitigationModifierCommand : CommandBase
    {
        public PlayerPumpMitigationModifierCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.PumpMitigationModifier = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
