/*
 * Holds the Fire skill's per-level settings and returns them through GetSkillParams. Rows have
 * seven floats, with the type at index 5 and the EXP price at index 6. Both static tables are
 * filled by the first call, behind the ready and readyRank flags. Every SkillParameters returned
 * carries the same constant name, tier, story and description, whatever the level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_Fire
    {
        const string NAME = "Fire";
        const int TIER = 2;
        const int MAXIMUM_LEVEL = 2;
        const string STORY = "tba...";
        const string DESCRIPTION = "Starts a bonfire in front of the opponent, burning them and preventing them from using their skills. \n ";

        /// <summary>
        /// Holds rows for levels 0–4 and no others.
        /// </summary>
        static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();

        private static bool ready = false;
        private static bool readyRank = false;

        static string[] PROPERTIES_IN_DESCRIPTION = new string[] {  "Cooldown", "DurationPush" };
        /// <summary>
        /// Spelled "CoolDown" here but "Cooldown" in PROPERTIES_IN_DESCRIPTION. Any code matching
        /// these strings has to use each spelling as written.
        /// </summary>
        public static string[] FIELDS_IN_EDITOR = new string[] {  "DurationPush", "DurationOnField", "CoolDown", "GlobalCooldown" };

        /// <summary>
        /// d1 0 - duration on field, d2 1 - duration push, d3 2 - time catch up,
        /// d4 3 - price of skillpoint, d5 4 - cooldown, d6 5 - type, d7 6 - price EXP,
        /// </summary>
        static void FillValues()
        {
            // Index 4 is -1 in every row. Rows 0–2 give LevelPrice 2000 and rows 3–4 give 100.
            parameters.Add(0, new float[] { 5, 8, 6, 1 ,-1, 1, 2000 });
            parameters.Add(1, new float[] { 5, 8, 6, 1, -1, 1, 2000 });
            // Differs from rows 0 and 1 only at index 0 (8 instead of 5).
            parameters.Add(2, new float[] { 8, 8, 6, 1, -1, 1, 2000 });
            parameters.Add(3, new float[] { 6, 8, 14, 5, -1, 1, 100 });
            parameters.Add(4, new float[] { 6, 8, 14, 1, -1, 1, 100 });


            
            // Set after the Adds so that a repeated call never re-adds existing keys, which
            // Dictionary.Add would reject with ArgumentException.
            ready = true;
        }

        static void FillRanks()
        {
            rankSpecifications.Add(0, "Rank 1: Increases the effectiveness of this skill.");
            rankSpecifications.Add(1, "Rank 2: Increases the effectiveness of this skill.");
            rankSpecifications.Add(2, "Rank 1: Increases the effectiveness of this skill.");
            rankSpecifications.Add(3, "Rank 2: Increases the effectiveness of this skill.");
            rankSpecifications.Add(4, "Rank 1: Increases the effectiveness of this skill.");
            rankSpecifications.Add(5, "Rank 2: Increases the effectiveness of this skill.");
            
            readyRank = true;
        }

        /// <summary>
        /// Levels 0–4 succeed. Level 5 has rank text but no row, so it throws KeyNotFoundException.
        /// </summary>
        public static SkillParameters GetSkillParams(int level)
        {
            if (!ready)
                FillValues();
            if (!readyRank)
                FillRanks();
            
            // Price comes from index 6 and measure from index 5, matching the seven-float layout.
            // For example, level 3 gives LevelPrice 100 and LevelMeasure 1.
            return new SkillParameters { Description = DESCRIPTION, RankDescription = rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription = PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int)parameters[level][6], LevelMeasure = (int)parameters[level][5] };
        }
    }
}
