/*
 * Gives per-level settings for the GeneralTrap skill. Each row holds only four floats, and the
 * rows cover levels 0–3. As in the other skills, GetSkillParams fills the tables on its first
 * call, guarded by two flags. It then returns the row, the rank text, the price from index 3 and
 * the measure from index 2, together with the constant fields.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_GeneralTrap
    {
        const string NAME = "GeneralTrap";
        const int TIER = 1;
        const int MAXIMUM_LEVEL = 3;
        const string STORY = "KABOOOOOM!!!";
        /// <summary>
        /// Holds two format placeholders, {0} and {1}. PROPERTIES_IN_DESCRIPTION also lists exactly
        /// two names. The text is returned unformatted here.
        /// </summary>
        const string DESCRIPTION = "Places a bomb in front of your enemy, the explosion knocks your target back by {0} mm. \n Cooldown: {1} seconds";


        static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();

        private static bool ready = false;
        private static bool readyRank = false;

        static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "Distance", "Cooldown" };
        /// <summary>
        /// Lists one editor field, fewer than the four values each row carries.
        /// </summary>
        public static string[] FIELDS_IN_EDITOR = new string[] { "Duration" };

        /// <summary>
        /// d1 0 - duration, d2 1 - cooldown, d3 2 - type, d4 3 - price
        /// </summary>
        static void FillValues()
        {
            // All four rows are identical, so every valid level returns LevelMeasure 1 and
            // LevelPrice 100.
            parameters.Add(0, new float[] { 1, -1, 1, 100 });
            parameters.Add(1, new float[] { 1, -1, 1, 100 });
            parameters.Add(2, new float[] { 1, -1, 1, 100 });
            parameters.Add(3, new float[] { 1, -1, 1, 100 });

            // Guards against a second fill, since Add throws ArgumentException on keys that are
            // already present.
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
        /// Valid levels are 0–3. Levels 4 and 5 have rank text but no row, so they throw
        /// KeyNotFoundException. MAXIMUM_LEVEL is 3, which is still a key.
        /// </summary>
        public static SkillParameters GetSkillParams(int level)
        {
            if (!ready)
                FillValues();
            if (!readyRank)
                FillRanks();

            // Reads indexes 3 and 2 to match the four-float layout. A row with fewer than four
            // entries would throw IndexOutOfRangeException.
            return new SkillParameters { Description = DESCRIPTION, RankDescription = rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription = PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int)parameters[level][3], LevelMeasure = (int)parameters[level][2] };

        }
    }
}
