/*
 * Sets the current race's NumberOfCoins from the first argument parsed as an integer; non-numeric
 * text throws.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceNumberOfCoinsCommand : CommandBase
    {
        public RaceNumberOfCoinsCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.NumberOfCoins = int.Parse(args[0]);
        }
    }
}
