/*
 * Named achievement made of items that must all hold for a given Statistics object. evaluate
 * completes it at most once and stamps the local time. ToString writes the name, a comma, and
 * either the completion date's DateTime binary value or long.MaxValue when the achievement is not
 * completed.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.Game
{
    public class LegacyAchievement
    {
        // no DateTime's binary form: Achievements.load reads the date it fails to parse as not completed
        private const long NOT_COMPLETED = long.MaxValue;

        private string name;
        private string imageUri;
        private string description;
        private bool completed;
        private DateTime? completionDate;
        private List<AchievementItem> items = new List<AchievementItem>();

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ImageUri
        {
            get { return imageUri; }
            set { imageUri = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool Completed
        {
            get { return completed; }
            set { completed = value; }
        }

        public DateTime? CompletionDate
        {
            get { return completionDate; }
            set { completionDate = value; }
        }

        public void addAchievementItem(AchievementItem item)
        {
            items.Add(item);
        }

        public bool evaluate(Statistics stat)
        {
            if (completed)
            {
                // An already completed achievement returns false, so true means it completed on
                // this very call.
                return false;
            }
            // Items are combined with AND and checking stops at the first failing one. With no
            // items, the achievement completes on the first call.
            foreach (AchievementItem item in items)
            {
                if (!item.evaluate(stat))
                {
                    return false;
                }
            }
            completed = true;
            completionDate = DateTime.Now;
            return true;
        }

        public static AchievementOperator parseOperatorFromString(string s)
        {
            // Surrounding spaces are trimmed, but Enum.Parse is case-sensitive here. It throws on
            // a name that matches no value, such as "smaller", and it also accepts numeric text
            // such as "2".
            return (AchievementOperator)Enum.Parse(typeof(AchievementOperator), s.Trim());
        }

        public override string ToString()
        {
            // Example: a completed achievement named Speedy gives "Speedy," followed by its binary
            // date. If it is incomplete or has no date, it gives "Speedy,9223372036854775807".
            long date = completed && completionDate.HasValue ? completionDate.Value.ToBinary() : NOT_COMPLETED;
            return name + "," + date;
        }
    }
}
