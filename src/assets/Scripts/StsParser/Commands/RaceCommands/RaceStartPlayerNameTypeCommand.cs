/*
 * Parses the first argument as a TFontType member name, case-sensitive, or a number and stores it
 * as the player name's font type; unknown names throw.
 */
using System;


namespace AssemblyCSharp.StsParser
{
    public class RaceStartPlayerNameTypeCommand : CommandBase
    {
        public RaceStartPlayerNameTypeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.StartPlayerNameType = (TFontType) ((int) Enum.Parse(typeof(TFontType), args[0]));
        }
    }
}
