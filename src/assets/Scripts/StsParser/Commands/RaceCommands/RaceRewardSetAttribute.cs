/*
 * Appends a new SET_ATTRIBUTE reward to the current race, storing all arguments unparsed as its
 * parameters; repeated commands add further rewards instead of replacing.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardSetAttrCommand : CommandBase
    {
        public RaceRewardSetAttrCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.SET_ATTRIBUTE
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
