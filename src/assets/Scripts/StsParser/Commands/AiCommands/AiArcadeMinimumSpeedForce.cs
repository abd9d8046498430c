/*
 * Parses the first argument as an invariant-culture float and stores it as the current AI
 * profile's minimum arcade speed force.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class AIarcadeMinimumSpeedForceCommand : CommandBase
    {
        public AIarcadeMinimumSpeedForceCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentAIInfo.ArcadeMinimumSpeedForce = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
