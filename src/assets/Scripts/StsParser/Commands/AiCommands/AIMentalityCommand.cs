/*
 * Sets the mentality of the AI profile currently selected in the shared work info from a
 * one-letter code in the first argument. "B" and "F" each map to one Mentality value, and any
 * other code throws, leaving the field unchanged.
 */
using System;

using AssemblyCSharp.Game;

namespace AssemblyCSharp.StsParser
{
    public class AIMentalityCommand : CommandBase
    {
        public AIMentalityCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            if (args[0] == "B")
            {
                base.WorkInfo.CurrentAIInfo.Mentality = Mentality.BALSZ;
            }
            else if (args[0] == "F")
            {
                base.WorkInfo.CurrentAIInfo.Mentality = Mentality.FAGGOT;
            }
            else
            {
                throw new Exception("Invalid argument: " + args[0]);
            }
        }
    }
}
