/*
 * Sets the current player's strength, dexterity and speed, in that order, from the first three
 * integer arguments; a missing later argument throws after the earlier fields are set.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerAttributesCommand : CommandBase
    {
        public PlayerAttributesCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.Strength = int.Parse(args[0]);
            base.WorkInfo.CurrentPlayerInfo.Dexterity = int.Parse(args[1]);
            base.WorkInfo.CurrentPlayerInfo.Speed = int.Parse(args[2]);
        }
    }
}
