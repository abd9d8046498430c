/*
 * Parses the first argument as a float with the invariant culture, so "0.5" reads the same on
 * every locale, and stores it as the current AI profile's maximum reaction time.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class AIReactionTimeMaxCommand : CommandBase
    {
        public AIReactionTimeMaxCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentAIInfo.ReactionTimeMax = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
