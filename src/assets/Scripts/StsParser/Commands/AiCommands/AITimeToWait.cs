/*
 * Stores the first argument, parsed as an invariant-culture float, as the current AI profile's
 * TimeToWait value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class AITimeToWait : CommandBase
    {
        public AITimeToWait(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentAIInfo.TimeToWait = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
