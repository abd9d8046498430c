/*
 * Builds the current AI profile's skill-use preference array from integer arguments, one per skill
 * slot. The array is at least as long as the current player's SkillsWithLevels count. The last
 * argument decides how the remaining slots are filled: a plain number leaves them zero, while a
 * number prefixed with ":" repeats that value to the end.
 */
using System;
using System.Text.RegularExpressions;


namespace AssemblyCSharp.StsParser
{
    public class AISkillUsePreferenceCommand : CommandBase
    {
        public AISkillUsePreferenceCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // Example with 4 skills: args "3 :1" give length 4 and 3,1,1,1, while "3 1" give
            // 3,1,0,0; with no args the loop never runs and all 4 stay zero.
            int arrayLength = ((args.Length <= base.WorkInfo.CurrentPlayerInfo.SkillsWithLevels.Count) ? base.WorkInfo.CurrentPlayerInfo.SkillsWithLevels.Count : args.Length);
            int[] skillUse = new int[arrayLength];
            for (int i = 0; i < args.Length; i++)
            {
                if (i == args.Length - 1)
                {
                    if (!Regex.IsMatch(args[i], "^:"))
                    {
                        skillUse[i] = int.Parse(args[i]);
                        for (int j = i + 1; j < skillUse.Length; j++)
                        {
                            skillUse[j] = 0;
                        }
                    }
                    else
                    {
                        int value = int.Parse(args[i].Substring(1, args[i].Length - 1));
                        for (int k = i; k < skillUse.Length; k++)
                        {
                            skillUse[k] = value;
                        }
                    }
                    break;
                }
                skillUse[i] = int.Parse(args[i]);
            }
            base.WorkInfo.CurrentAIInfo.SkillUsePreference = skillUse;
        }
    }
}
