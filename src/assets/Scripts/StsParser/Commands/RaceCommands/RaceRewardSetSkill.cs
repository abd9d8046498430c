/*
 * Appends a new SET_SKILL_LEVEL reward to the current race with every argument copied as a raw
 * string parameter; each call adds one more reward to the list.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardSetSkillCommand : CommandBase
    {
        public RaceRewardSetSkillCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.SET_SKILL_LEVEL
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
