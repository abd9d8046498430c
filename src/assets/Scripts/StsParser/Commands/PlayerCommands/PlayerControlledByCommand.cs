/*
 * Sets who controls the current player from a one-letter code in the first argument: "H" for
 * human, "A" for AI, "M" for multiplayer. Matching is case-sensitive, and any other code throws
 * and leaves the field unchanged.
 */
using System;


namespace AssemblyCSharp.StsParser
{
    public class PlayerControlledByCommand : CommandBase
    {
        public PlayerControlledByCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            switch (args[0])
            {
                case "H":
                    base.WorkInfo.CurrentPlayerInfo.ControlledBy = ControlSource.HUMAN;
                    break;
                case "A":
                    base.WorkInfo.CurrentPlayerInfo.ControlledBy = ControlSource.AI;
                    break;
                case "M":
                    base.WorkInfo.CurrentPlayerInfo.ControlledBy = ControlSource.MULTIPLAYER;
                    break;
                default:
                    throw new Exception("Invalid controlled by code");
            }
        }
    }
}
