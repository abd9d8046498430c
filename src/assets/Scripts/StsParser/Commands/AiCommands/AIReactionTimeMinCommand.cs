/*
 * Parses the first argument as an invariant-culture float and stores it as the current AI
 * profile's minimum reaction time, whatever the maximum is.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class AIReactionTimeMinCommand : CommandBase
    {
        public AIReactionTimeMinCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentAIInfo.ReactionTimeMin = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
