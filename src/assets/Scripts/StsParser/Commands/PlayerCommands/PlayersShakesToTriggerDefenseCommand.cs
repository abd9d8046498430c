/*
 * Sets the current player's ShakesToTriggerDefense from the first argument parsed as an integer;
 * non-numeric text throws.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerShakesToTriggerDefeneseCommand : CommandBase
    {
        public PlayerShakesToTriggerDefeneseCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.ShakesToTriggerDefense = int.Parse(args[0]);
        }
    }
}
