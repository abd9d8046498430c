/*
 * Stores the first argument, parsed as an invariant-culture float, as the current AI profile's
 * reaction time while defending, overwriting any earlier value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class AIReactionTimeMeanwhileDefense : CommandBase
    {
        public AIReactionTimeMeanwhileDefense(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentAIInfo.ReactionTimeMeanwhileDefense = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
