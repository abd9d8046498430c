/*
 * Parses the first argument as a TFontType member name, case-sensitive, or a number and stores it
 * as the enemy name's font type; unknown names throw.
 */
using System;


namespace AssemblyCSharp.StsParser
{
    public class RaceStartEnemyNameTypeCommand : CommandBase
    {
        public RaceStartEnemyNameTypeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartEnemyNameType = (TFontType) ((int) Enum.Parse(typeof(TFontType), args[0]));
        }
    }
}
