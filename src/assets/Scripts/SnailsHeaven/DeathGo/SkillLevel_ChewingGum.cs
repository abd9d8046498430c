/*
 * Gives the Bubble Gum skill's per-level settings as a SkillParameters object. On first use,
 * GetSkillParams fills a table of eight-float rows and a table of rank texts, each guarded by its
 * own ready flag. Every call then copies the level's row, rank text, price (index 7) and measure
 * (index 6) into a new SkillParameters, together with constant name, tier, story, description and
 * maximum level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_ChewingGum
    {
        const string NAME = "Bubble Gum";
        const int TIER = 1;
        const int MAXIMUM_LEVEL = 2;
        const string STORY = "Do you want a delicios bubble gum?";
        const string DESCRIPTION = "Puts a sticky bubble gum in front of your opponent, gradually reducing movement speed. \n ";

        /// <summary>
        /// Holds rows for levels 0–4, 100 and 101. Level 5 exists only in rankSpecifications.
        /// </summary>
        static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();

        private static bool ready = false;
        private static bool readyRank = false;
        
        /// <summary>
        /// Lists five names, while FIELDS_IN_EDITOR lists a different five in a different order.
        /// Both arrays are kept as written.
        /// </summary>
        static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "DecreasePush", "Cooldown", "GlobalCooldown", "DurationPush", "DecreasePushPercent" };
        public static string[] FIELDS_IN_EDITOR = new string[] { "DurationPush", "DurationOnField", "Cooldown", "GlobalCooldown", "DecreasePush" };

        /// <summary>
        /// d1 0 - decrease push, d2 1 - duration on field, d3 2 - time catch up,
        /// d4 3 - duration push, d5 4 - decrease push percent, d6 5 - distance push,
        /// d7 6 - type, d8 7 - price EXP,
        /// </summary>
        static void FillValues()
        {
            parameters.Add(0, new float[] { 5, 8, 6, 1, 15, -1, 1, 1000 });
            parameters.Add(1, new float[] { 5, 8, 6, 1, 15, -1, 1, 1000 });
            // Differs from rows 0 and 1 only at index 4 (30 instead of 15) and index 7. Index 7
            // makes GetSkillParams(2) return LevelPrice 2000.
            parameters.Add(2, new float[] { 5, 8, 6, 1, 30, -1, 1, 2000 });
            parameters.Add(3, new float[] { 5, 8, 14, 5, 70, -1, 1, 100 });
            parameters.Add(4, new float[] { 5, 8, 6, 1, 15, -1, 1, 100 });
            
            // Rows 100 and 101 differ only at index 2, which is 0 in one and 100 in the other.
            // Index 3 is 0 in both.
            parameters.Add(100, new float[] { 3, 10, 0, 0, 60, -1, 1, 100 });
            parameters.Add(101, new float[] { 3, 10, 100, 0, 60, -1, 1, 100 });

            // Set after every Add, because running FillValues a second time would make Add throw
            // on duplicate keys.
            ready = true;
        }

        static void FillRanks()
        {
            rankSpecifications.Add(0, "Rank 1: Increases the effectiveness of this skill.");
            rankSpecifications.Add(1, "Rank 2: Increases the effectiveness of this skill.");
            rankSpecifications.Add(2, "Rank 2: Increases the effectiveness of this skill.");
            rankSpecifications.Add(3, "Rank 1: Increases the effectiveness of this skill.");
            rankSpecifications.Add(4, "Rank 2: Increases the effectiveness of this skill.");
            rankSpecifications.Add(5, "Rank 2: Increases the effectiveness of this skill.");

            rankSpecifications.Add(100, "Rank 1: Increases the effectiveness of this skill.");
            rankSpecifications.Add(101, "Rank 2: Increases the effectiveness of this skill.");
            
            readyRank = true;
        }

        /// <summary>
        /// A level must be a key in both tables: 0–4, 100 or 101. Any other level throws
        /// KeyNotFoundException from one of the two dictionary lookups.
        /// </summary>
        public static SkillParameters GetSkillParams(int level)
        {
            if (!ready)
                FillValues();
            if (!readyRank)
                FillRanks();
            
            // Both casts truncate the float entries. Row 3 gives LevelPrice 100 and LevelMeasure
            // 1.
            return new SkillParameters { Description = DESCRIPTION, RankDescription = rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription = PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int)parameters[level][7], LevelMeasure = (int)parameters[level][6] };
             
        }
    }
}
