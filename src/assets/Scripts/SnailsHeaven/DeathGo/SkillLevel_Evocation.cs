/*
 * Supplies per-level settings for the Evocation skill. This table is shorter than the others: five
 * floats per row, rows only for levels 0–4, and no 100 or 101 keys. GetSkillParams fills both
 * tables once, on first use. It then reads the price from index 4 and the measure from index 3,
 * and returns them with the constant text fields in a new SkillParameters.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_Evocation
    {
        const string NAME = "Evocation";
        const int TIER = 0;
        const int MAXIMUM_LEVEL = 1;
        const string STORY = "Hits the target snail in the head with a giant hammer.";
        const string DESCRIPTION = "Gives you the power of the wind, letting you use your skills immediately. \n ";


        /// <summary>
        /// Holds levels 0–4 only. Rank texts go up to level 5, which has no row here.
        /// </summary>
        static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();

        private static bool ready = false;
        private static bool readyRank = false;

        static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "DurationPush", "Cooldown" };
        /// <summary>
        /// The editor list names two fields, in the reverse order of PROPERTIES_IN_DESCRIPTION, and
        /// "Duration" does not match "DurationPush".
        /// </summary>
        public static string[] FIELDS_IN_EDITOR = new string[] { "Cooldown",  "Duration" };

        /// <summary>
        /// d1 0 - duration on field, d2 1 - duration push, d3 2 - time catch up, d4 3 - type, d5 4 - price EXP,
        /// </summary>
        static void FillValues()
        {
            // Rows 0 and 1 give LevelMeasure 3 and LevelPrice 150. Rows 2–4 give LevelMeasure 1
            // and LevelPrice 100, and their index 2 is -1.
            parameters.Add(0, new float[] { 12,   5,    3,    3, 150 });
            parameters.Add(1, new float[] { 12,   5,    3,    3, 150 });
            parameters.Add(2, new float[] { 120, 10,    -1,  1, 100 });  
            parameters.Add(3, new float[] { 120, 10,    -1,  1, 100 });
            parameters.Add(4, new float[] { 12,   5,    -1, 1, 100 });

            // Flag set only after all five Adds, so one call fills the table and later calls skip
            // it.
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
        /// Valid for levels 0–4. Level 5 passes the rank lookup and then throws
        /// KeyNotFoundException on parameters.
        /// </summary>
        public static SkillParameters GetSkillParams(int level)
        {
            if (!ready)
                FillValues();
            if (!readyRank)
                FillRanks();

            // Reads indexes 4 and 3 rather than 7 and 6, matching this table's five-float layout.
            // Each cast truncates the float to an int.
            return new SkillParameters { Description = DESCRIPTION, RankDescription = rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription = PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int)parameters[level][4], LevelMeasure = (int)parameters[level][3] };

        }
    }
}
