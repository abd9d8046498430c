/*
 * Points the current player's AiInfo at the AI prototype stored under the first argument, sharing
 * that object rather than copying it.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerAIBlueprintCommand : CommandBase
    {
        public PlayerAIBlueprintCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentPlayerInfo.AiInfo = base.WorkInfo.AiPrototypes[args[0]];
        }
    }
}
