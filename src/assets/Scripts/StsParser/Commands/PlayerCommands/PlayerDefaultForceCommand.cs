/*
 * Parses the first argument as an invariant-culture float and stores it as the current player's
 * default force value.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class PlayerDefaultForceCommand : CommandBase
    {
        public PlayerDefaultForceCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.DefaultForce = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
