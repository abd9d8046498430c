using System;
using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.Game
{
    public class AchievementItem
    {
        AchievementOperator statisticOperator;
        string statisticName;
        int statisticValue;

        /// <param name="statName">The name of the statistic we want to check</param>
        /// <param name="statValue">The value the statistic must have.</param>
        /// <param name="compareOperator">An AchiementOperator object with which we set the statistic name/value pairs compared to the actual statistic.</param>
        public AchievementItem(string statName, int statValue, AchievementOperator compareOperator)
        {
            statisticName = statName;
            statisticValue = statValue;
            statisticOperator = compareOperator;
        }

        public string Name
        {
            get { return statisticName; }
        }

        public int Value
        {
            get { return statisticValue; }
        }

        public AchievementOperator CompareOperator
        {
            get { return statisticOperator; }
        }

        /// <param name="stat">The statistic object to compare to.</param>
        /// <returns>Returns true if the values match, false otherwise.</returns>
        public bool evaluate(Statistics stat)
        {
            switch (statisticOperator)
            {
                case AchievementOperator.SMALLER:
                    if (stat.getItem(statisticName) > statisticValue)
                        return true;
                    return false;

                case AchievementOperator.EQUALS:
                    if (stat.getItem(statisticName) == statisticValue)
                        return true;
                    return false;

                case AchievementOperator.GREATER:
                    if (stat.getItem(statisticName) < statisticValue)
                        return true;
                    return false;

                default:
                    throw new Exception("Unimplemented AchievementOperator used. " + statisticOperator.ToString());
            }
        }
    }
}
