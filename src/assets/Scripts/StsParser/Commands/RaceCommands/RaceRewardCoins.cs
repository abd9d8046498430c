/*
 * Appends a new COINS reward to the current race with every argument kept as a raw string
 * parameter; each call adds one more reward, leaving earlier ones in place.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardCoinsCommand : CommandBase
    {
        public RaceRewardCoinsCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.COINS
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
