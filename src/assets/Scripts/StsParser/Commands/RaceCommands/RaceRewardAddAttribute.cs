/*
 * Appends a new ADD_ATTRIBUTE reward to the current race, copying all arguments unparsed as its
 * parameters; repeated commands add further rewards instead of replacing.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardAddAttrCommand : CommandBase
    {
        public RaceRewardAddAttrCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.ADD_ATTRIBUTE
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
