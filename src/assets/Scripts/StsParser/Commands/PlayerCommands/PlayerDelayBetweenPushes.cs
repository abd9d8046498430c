/*
 * Stores the first argument, parsed as an invariant-culture float, as the current player's delay
 * between pushes, replacing any earlier value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerDelayBetweenPushes : CommandBase
    {
        public PlayerDelayBetweenPushes(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.DelayBetweenPushes = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
