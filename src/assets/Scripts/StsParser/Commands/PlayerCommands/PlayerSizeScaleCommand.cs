/*
 * Parses the first argument as an invariant-culture float and stores it as the current player's
 * size scale.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerSizeScaleCommand : CommandBase
    {
        public PlayerSizeScaleCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.SizeScale = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
