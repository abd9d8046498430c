/*
 * Appends a new SPEC_SKILL_CHARGE reward to the current race with every argument copied as a raw
 * string parameter; each call adds one more reward to the list.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardAddSkillChargeCommand : CommandBase
    {
        public RaceRewardAddSkillChargeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.SPEC_SKILL_CHARGE
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
