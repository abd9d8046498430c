/*
 * Marks the current race completed only when the first argument is exactly "1"; any other value
 * leaves IsCompleted unchanged rather than clearing it.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceSetCompletedCommand : CommandBase
    {
        public RaceSetCompletedCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            if (args[0] == "1")
            {
                base.WorkInfo.CurrentRaceInfo.IsCompleted = true;
            }
        }
    }
}
