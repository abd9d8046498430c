/*
 * Parser command that writes the second argument, parsed as an int, into the current player's
 * SkillsWithLevels at the index given by the first.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerAddSkillCommand : CommandBase
    {
        public PlayerAddSkillCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // int.Parse throws on non-numeric text, and fewer than two arguments throws on the
            // array access.
            base.WorkInfo.CurrentPlayerInfo.SkillsWithLevels[int.Parse(args[0])] = int.Parse(args[1]);
        }
    }
}
