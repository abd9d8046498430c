/*
 * Parses the first argument as an invariant-culture float and stores it as the current player's
 * speed mitigation modifier, replacing any earlier value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerSpeedMitigationModifierCommand : CommandBase
    {
        public PlayerSpeedMitigationModifierCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.SpeedMitigationModifier = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
