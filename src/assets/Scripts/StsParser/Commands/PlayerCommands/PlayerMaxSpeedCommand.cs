/*
 * Parses the first argument as an invariant-culture float and stores it as the current player's
 * maximum speed.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerMaxSpeedCommand : CommandBase
    {
        public PlayerMaxSpeedCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.MaxSpeed = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
