/*
 * Builds the current AI profile's target-selection preference array from integer arguments, one
 * per player slot. The array is at least as long as the current race's Players count, so players
 * must be switched in before this runs. The last argument decides how the remaining slots are
 * filled: a plain number leaves them zero, while ":" plus a number repeats it.
 */
using System;
using System.Text.RegularExpressions;

namespace AssemblyCSharp.StsParser
{
    public class AITargetSelectPreferenceCommand : CommandBase
    {
        public AITargetSelectPreferenceCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // Example with 3 players: args ":2" give 2,2,2, args "5 1" give 5,1,0, and args "1 2 3
            // 4" give a 4-long array 1,2,3,4.
            int arrayLength = ((args.Length <= base.WorkInfo.CurrentRaceInfo.Players.Count) ? base.WorkInfo.CurrentRaceInfo.Players.Count : args.Length);
            int[] targetSelect = new int[arrayLength];
            for (int i = 0; i < args.Length; i++)
            {
                if (i == args.Length - 1)
                {
                    if (!Regex.IsMatch(args[i], "^:"))
                    {
                        targetSelect[i] = int.Parse(args[i]);
                        for (int j = i + 1; j < targetSelect.Length; j++)
                        {
                            targetSelect[j] = 0;
                        }
                    }
                    else
                    {
                        int value = int.Parse(args[i].Substring(1, args[i].Length - 1));
                        for (int k = i; k < targetSelect.Length; k++)
                        {
                            targetSelect[k] = value;
                        }
                    }
                    break;
                }
                targetSelect[i] = int.Parse(args[i]);
            }
            base.WorkInfo.CurrentAIInfo.TargetSelectPreference = targetSelect;
        }
    }
}
