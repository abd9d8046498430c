/*
 * Selects which player later player commands edit within the current race. No argument or id 0
 * selects the shared default player itself, so edits change the defaults. Any other id selects
 * that race's player, created on first use as a clone of the default as it stands then, so default
 * settings must come before the first switch to an id.
 */
namespace AssemblyCSharp.StsParser
{
    public class PlayerSwitchCommand : CommandBase
    {
        public PlayerSwitchCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            int playerId = 0;
            if (args.Length > 0)
            {
                playerId = int.Parse(args[0]);
            }
            if (playerId == 0)
            {
                base.WorkInfo.CurrentPlayerInfo = base.WorkInfo.DefaultPlayerInfo;
            }
            else
            {
                if (!base.WorkInfo.CurrentRaceInfo.Players.ContainsKey(playerId))
                {
                    base.WorkInfo.CurrentRaceInfo.Players[playerId] = base.WorkInfo.DefaultPlayerInfo.Clone() as PlayerInfo;
                }
                base.WorkInfo.CurrentPlayerInfo = base.WorkInfo.CurrentRaceInfo.Players[playerId];
            }
        }
    }
}
