/*
 * Stores the Ghost skill's per-level settings and returns them as SkillParameters. Rows hold eight
 * floats, with the type at index 6 and the EXP price at index 7. On first use, GetSkillParams
 * fills both dictionaries, tracked by the ready and readyRank flags. Each later call only reads
 * them and wraps the chosen row with constant text and tier data.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_Ghost
    {
        const string NAME = "Ghost";
        const int TIER = 3;
        const int MAXIMUM_LEVEL = 2;
        const string STORY = "\"Here's to alcohol: the cause of, and answer to, all of life's problems.\" \n (Matt Groening)";
        const string DESCRIPTION = "Summons the ghost of the Ghoul. The ghost absorbs the traps in front of you. \n ";


        /// <summary>
        /// Holds keys 0–4 only. rankSpecifications also has key 5.
        /// </summary>
        static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();

        private static bool ready = false;
        private static bool readyRank = false;

        /// <summary>
        /// The same three names as FIELDS_IN_EDITOR, without DurationOnField.
        /// </summary>
        static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "DurationTime", "Cooldown", "GlobalCooldown" };
        public static string[] FIELDS_IN_EDITOR = new string[] { "DurationOnField", "Cooldown", "GlobalCooldown", "DurationTime" };

        /// <summary>
        /// d1 0 - duration traps on the field, d2 1 - duration on field, d3 2 - duration push,
        /// d4 3 - duration time catch up, d5 4 - price of skillpoint,  d6 5 - cooldown, d7 6 - type, d8 7 - price EXP,
        /// </summary>
        static void FillValues()
        {
            parameters.Add(0, new float[] { 3, 20,   1, 3,   40,   -1,   1, 1000 });
            parameters.Add(1, new float[] { 3, 20,   1, 3,   40,   -1,   1, 1000 });
            // Differs from rows 0 and 1 at index 0 (6 instead of 3) and index 7 (2000), so level 2
            // returns LevelPrice 2000.
            parameters.Add(2, new float[] { 6, 20,   1, 3,   40,   -1,   1, 2000 }); 
            // Row 3 departs most from the others: index 0 = 10, index 1 = 3, index 3 = 10, index 4
            // = 10 and price 100.
            parameters.Add(3, new float[] { 10, 3,   1, 10,  10,   -1,   1, 100 });
            parameters.Add(4, new float[] { 3, 20,   1, 3,   40,   -1,   1, 100 });

            // Marks the table as filled so that later calls skip the Adds, which would otherwise
            // throw on duplicate keys.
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
        /// Works for levels 0–4. For level 5, the rank lookup succeeds and the parameters lookup
        /// throws KeyNotFoundException.
        /// </summary>
        public static SkillParameters GetSkillParams(int level)
        {
            if (!ready)
                FillValues();
            if (!readyRank)
                FillRanks();

            // Both casts truncate. Level 4 gives LevelPrice 100 and LevelMeasure 1.
            return new SkillParameters { Description = DESCRIPTION, RankDescription = rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription = PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int)parameters[level][7], LevelMeasure = (int)parameters[level][6] };

        }
    }
}
