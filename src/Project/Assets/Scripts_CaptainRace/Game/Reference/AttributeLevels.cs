/*
 * Maps an attribute level to a number for three attributes, each kept in its own static class with
 * a table that is filled on first use. A lookup fills the table if needed, reads the two-element
 * interval for the level and draws a value with UnityEngine.Random.Range. Every interval in the
 * tables has equal ends, so each lookup returns the table value itself, for example 5.8 for
 * dexterity level 10. Levels outside 0 to 30 have no entry, and the dictionary indexer throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    /// <summary>
    /// Dexterity rises by roughly 0.5 to 0.7 per level from level 2 on; levels 0 and 1 both give 0.
    /// </summary>
    public static class AttrLevel_Dexterity
    {
        /// <summary>
        /// Keyed by level; each value is a {min, max} pair passed straight to Random.Range.
        /// </summary>
        private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        /// <summary>
        /// Set once FillValues has run; without it a second fill would Add existing keys and
        /// Dictionary.Add would throw ArgumentException.
        /// </summary>
        private static bool ready = false;

        // set up `interval` values
        private static void FillValues()
        {
            // Keeping both ends equal makes the lookup deterministic; widening a pair would make
            // Random.Range pick a value inside it.
            parameters.Add(0,  new float[] {0, 0});
            parameters.Add(1,  new float[] {0, 0});
            parameters.Add(2,  new float[] { 0.6f, 0.6f });
            parameters.Add(3,  new float[] { 1.3f, 1.3f });
            parameters.Add(4,  new float[] { 1.9f, 1.9f });
            parameters.Add(5,  new float[] { 2.6f, 2.6f });
            parameters.Add(6,  new float[] { 3.2f, 3.2f });
            parameters.Add(7,  new float[] { 3.9f, 3.9f });
            parameters.Add(8,  new float[] { 4.5f, 4.5f });
            parameters.Add(9,  new float[] { 5.2f, 5.2f });
            parameters.Add(10, new float[] { 5.8f, 5.8f });
            parameters.Add(11, new float[] { 6.3f, 6.3f });
            parameters.Add(12, new float[] { 6.9f, 6.9f });
            parameters.Add(13, new float[] { 7.6f, 7.6f});
            parameters.Add(14, new float[] { 8.2f, 8.2f });
            parameters.Add(15, new float[] { 8.9f, 8.9f });
            parameters.Add(16, new float[] { 9.5f, 9.5f });
            parameters.Add(17, new float[] { 10.2f, 10.2f });
            parameters.Add(18, new float[] { 10.8f, 10.8f });
            parameters.Add(19, new float[] { 11.5f, 11.5f });
            parameters.Add(20, new float[] { 12.2f, 12.2f });
            parameters.Add(21, new float[] { 12.8f, 12.8f });
            parameters.Add(22, new float[] { 13.5f, 13.5f });
            parameters.Add(23, new float[] { 14.1f, 14.1f });
            parameters.Add(24, new float[] { 14.8f, 14.8f });
            parameters.Add(25, new float[] { 15.4f, 15.4f });
            parameters.Add(26, new float[] { 16.1f, 16.1f });
            parameters.Add(27, new float[] { 16.7f, 16.7f });
            parameters.Add(28, new float[] { 17.3f, 17.3f });
            parameters.Add(29, new float[] { 18, 18 });
            parameters.Add(30, new float[] { 18.6f, 18.6f });

            ready = true;
        }

        /// <summary>
        /// Fills the table on the first call only, then looks up the level; a missing level throws
        /// instead of returning a default.
        /// </summary>
        public static float GetAttributeParams(int level)
        {
            if (!ready)
                FillValues();

            float[] interval = parameters[level];
            // With min equal to max, Random.Range returns that value, so level 29 yields 18.
            return UnityEngine.Random.Range(interval[0], interval[1]);
        }
    }

    /// <summary>
    /// Speed is twice the level: level n maps to 2n, from 0 at level 0 up to 60 at level 30.
    /// </summary>
    public static class AttrLevel_Speed
    {
        private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        /// <summary>
        /// Same one-time fill guard as the dexterity table.
        /// </summary>
        private static bool ready = false;
        private static void FillValues()
        {
            parameters.Add(0,  new float[] {0, 0});
            parameters.Add(1,  new float[] { 2f, 2f });
            parameters.Add(2,  new float[] { 4f, 4f });
            parameters.Add(3,  new float[] { 6f, 6f });
            parameters.Add(4,  new float[] { 8f, 8f });
            parameters.Add(5,  new float[] { 10f, 10f });
            parameters.Add(6,  new float[] { 12f, 12f });
            parameters.Add(7,  new float[] { 14f, 14f });
            parameters.Add(8,  new float[] { 16f, 16f });
            parameters.Add(9,  new float[] { 18f, 18f });
            parameters.Add(10, new float[] { 20f, 20f });
            parameters.Add(11, new float[] { 22f, 22f });
            parameters.Add(12, new float[] { 24f, 24f });
            parameters.Add(13, new float[] { 26f, 26f });
            parameters.Add(14, new float[] { 28f, 28f });
            parameters.Add(15, new float[] { 30f, 30f });
            parameters.Add(16, new float[] { 32f, 32f });
            parameters.Add(17, new float[] { 34f, 34f });
            parameters.Add(18, new float[] { 36f, 36f });
            parameters.Add(19, new float[] { 38f, 38f });
            parameters.Add(20, new float[] { 40f, 40f });
            parameters.Add(21, new float[] { 42f, 42f });
            parameters.Add(22, new float[] { 44f, 44f });
            parameters.Add(23, new float[] { 46f, 46f });
            parameters.Add(24, new float[] { 48f, 48f });
            parameters.Add(25, new float[] { 50f, 50f });
            parameters.Add(26, new float[] { 52f, 52f });
            parameters.Add(27, new float[] { 54f, 54f });
            parameters.Add(28, new float[] { 56f, 56f });
            parameters.Add(29, new float[] { 58f, 58f });
            parameters.Add(30, new float[] { 60f, 60f });

            ready = true;
        }

        public static float GetAttributeParams(int level)
        {
            if(!ready)
                FillValues();

            // An unknown level such as 31 or -1 throws KeyNotFoundException from the dictionary
            // indexer.
            float[] interval = parameters[level];
            return UnityEngine.Random.Range(interval[0], interval[1]);
        }
    }

    /// <summary>
    /// Strength is 0 for levels 0 and 1, 30 for both levels 2 and 3, and ten times the level from
    /// level 3 on, reaching 300 at level 30.
    /// </summary>
    public static class AttrLevel_Strength
    {
        private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
        private static bool ready = false;
        private static void FillValues()
        {
            parameters.Add(0,  new float[] { 0, 0 });
            parameters.Add(1,  new float[] { 0, 0 });
            // Level 2 holds the same value as level 3, so moving from 2 to 3 adds no strength.
            parameters.Add(2,  new float[] { 30, 30 });
            parameters.Add(3,  new float[] { 30, 30 });
            parameters.Add(4,  new float[] { 40, 40 });
            parameters.Add(5,  new float[] { 50, 50 });
            parameters.Add(6,  new float[] { 60, 60 });
            parameters.Add(7,  new float[] { 70, 70 });
            parameters.Add(8,  new float[] { 80, 80 });
            parameters.Add(9,  new float[] { 90, 90 });
            parameters.Add(10, new float[] { 100, 100 });
            parameters.Add(11, new float[] { 110, 110 });
            parameters.Add(12, new float[] { 120, 120 });
            parameters.Add(13, new float[] { 130, 130 });
            parameters.Add(14, new float[] { 140, 140 });
            parameters.Add(15, new float[] { 150, 150 });
            parameters.Add(16, new float[] { 160, 160 });
            parameters.Add(17, new float[] { 170, 170 });
            parameters.Add(18, new float[] { 180, 180 });
            parameters.Add(19, new float[] { 190, 190 });
            parameters.Add(20, new float[] { 200, 200 });
            parameters.Add(21, new float[] { 210, 210 });
            parameters.Add(22, new float[] { 220, 220 });
            parameters.Add(23, new float[] { 230, 230 });
            parameters.Add(24, new float[] { 240, 240 });
            parameters.Add(25, new float[] { 250, 250 });
            parameters.Add(26, new float[] { 260, 260 });
            parameters.Add(27, new float[] { 270, 270 });
            parameters.Add(28, new float[] { 280, 280 });
            parameters.Add(29, new float[] { 290, 290 });
            parameters.Add(30, new float[] { 300, 300 });

            ready = true;
        }

        /// <summary>
        /// Same steps as the other two tables: fill once, index by level, draw from the equal-ended
        /// interval, so level 12 returns 120.
        /// </summary>
        public static float GetAttributeParams(int level)
        {
            if (!ready)
                FillValues();

            float[] interval = parameters[level];
            return UnityEngine.Random.Range(interval[0], interval[1]);
        }
    }
}
