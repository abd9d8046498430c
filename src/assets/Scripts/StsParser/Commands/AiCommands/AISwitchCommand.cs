/*
 * Selects which AI profile later AI commands edit. No argument or "0" selects the shared default
 * profile itself, so edits then change the defaults. Any other name selects a named prototype,
 * created on first use as a clone of the default as it stands at that moment.
 */
namespace AssemblyCSharp.StsParser
{
    public class AISwitchCommand : CommandBase
    {
        public AISwitchCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            if (args.Length == 0)
            {
                base.WorkInfo.CurrentAIInfo = base.WorkInfo.DefaultAiInfo;
            }
            else if (args[0] == "0")
            {
                base.WorkInfo.CurrentAIInfo = base.WorkInfo.DefaultAiInfo;
            }
            else
            {
                if (!base.WorkInfo.AiPrototypes.ContainsKey(args[0]))
                {
                    base.WorkInfo.AiPrototypes[args[0]] = base.WorkInfo.DefaultAiInfo.Clone() as AIInfo;
                }
                base.WorkInfo.CurrentAIInfo = base.WorkInfo.AiPrototypes[args[0]];
            }
        }
    }
}
