/*
 * Stores the first argument unchanged as the current player's name; any further arguments are
 * ignored.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerNameCommand : CommandBase
    {
        public PlayerNameCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.PlayerName = args[0];
        }
    }
}
