/*
 * Appends a new SKIN reward to the current race, storing all arguments unparsed as its parameters;
 * repeated commands add further rewards rather than replacing.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardSkinCommand : CommandBase
    {
        public RaceRewardSkinCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.SKIN
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
