/*
 * Appends a new ADD_SKILL_LEVEL reward to the current race, storing all arguments unparsed as its
 * parameters; repeated commands add further rewards instead of replacing.
 */
namespace AssemblyCSharp.StsParser
{
    public class RaceRewardAddSkillCommand : CommandBase
    {
        public RaceRewardAddSkillCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            RewardInfo reward = new RewardInfo {
                RewardType = RewardType.ADD_SKILL_LEVEL
            };
            reward.Params.AddRange(args);
            base.WorkInfo.CurrentRaceInfo.Rewards.Add(reward);
        }
    }
}
