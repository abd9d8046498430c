/*
 * Sets the current player's head, shell and adornment indices, in that order, from the first three
 * integer arguments; fewer arguments throw after the earlier fields are set.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerSkinCommand : CommandBase
    {
        public PlayerSkinCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.Head = int.Parse(args[0]);
            base.WorkInfo.CurrentPlayerInfo.Shell = int.Parse(args[1]);
            base.WorkInfo.CurrentPlayerInfo.Adornment = int.Parse(args[2]);
        }
    }
}
