/*
 * Provides the Holy Sacrifice skill's per-level settings. Rows here are nine floats long, so the
 * type sits at index 7 and the EXP price at index 8, unlike the eight-float skills. GetSkillParams
 * builds both static tables once, on its first call, and afterwards only reads them to assemble a
 * new SkillParameters per call.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_HolySacriface
    {
        const string NAME = "Holy Sacrifice";
        const int TIER = 3;
        const int MAXIMUM_LEVEL = 2;
        const string STORY = "Great achievement is usually born of great sacrifice, and is never the result of selfishness. ";
        const string DESCRIPTION = "You receive the blessing of Heaven, allowing you to approach the opponent in front of you. \n ";
        

        /// <summary>
        /// Holds rows for levels 0–4. Level 5 appears only among the rank texts.
        /// </summary>
        static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();

        private static bool ready = false;
        private static bool readyRank = false;

        static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "CatchUpTime", "Cooldown", "GlobalCooldown", "PullingMeasure", "DurationTime" };
        /// <summary>
        /// Lists six editor fields. PROPERTIES_IN_DESCRIPTION repeats five of them, leaving out
        /// PullingRuin.
        /// </summary>
        public static string[] FIELDS_IN_EDITOR = new string[] { "DurationTime", "Cooldown", "GlobalCooldown", "CatchUpTime",  "PullingMeasure" ,  "PullingRuin" };

        /// <summary>
        /// d1 0 - duration on field, d2 1 - duration time, d3 2 - time catch up, d4 3 - price of skillpoint,
        ///  d5 4 - cooldown, d6 5 - pulling speed , d7 6 - pulling ruin, d8 7 - type, d9 8 - price EXP,
        /// </summary>
        static void FillValues()
        {
            // Index 0 is the only fractional duration (4.5). Index 5 is 0 and index 6 is -1 in
            // every row.
            parameters.Add(0, new float[] { 4.5f, 30, 1,    3, 1.3f, 0, -1, 1, 1000 });
            parameters.Add(1, new float[] { 4.5f, 30, 1,    3, 1.3f, 0, -1, 1, 1000 });
            // Differs from rows 0 and 1 at index 1 (20 instead of 30) and at index 8, so level 2
            // returns LevelPrice 2000.
            parameters.Add(2, new float[] { 4.5f, 20, 1,    3, 1.3f, 0, -1, 1, 2000 });  
            parameters.Add(3, new float[] { 4.5f, 45, 5,    3, 1.3f, 0, -1, 1, 100 });
            parameters.Add(4, new float[] { 4.5f, 30, 1,    3, 1.3f, 0, -1, 1, 100 });
            
            // Ensures FillValues adds its five keys only once, because Add rejects keys that
            // already exist.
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
        /// Levels 0–4 succeed. Level 5 fails with KeyNotFoundException on the parameters lookup,
        /// after its rank text has been found.
        /// </summary>
        public static SkillParameters GetSkillParams(int level)
        {
            if (!ready)
                FillValues();
            if (!readyRank)
                FillRanks(); 
         
            // Reads indexes 8 and 7 for the nine-float layout. Level 0 gives LevelPrice 1000 and
            // LevelMeasure 1.
            return new SkillParameters { Description = DESCRIPTION, RankDescription = rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription = PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int)parameters[level][8], LevelMeasure = (int)parameters[level][7] };
             
        }
    }
}
