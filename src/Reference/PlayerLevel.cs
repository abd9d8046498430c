/*
 * Maps cumulative experience to player levels 1 to 30 through a 31-entry threshold table keyed 0
 * to 30, which any method fills on its first call. For a level L below 30, GetXPByLevel(L) gives
 * the lowest XP of that level and RequiredToNextLevel(L) the XP at which ConvertToLevel moves past
 * it.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class PlayerLevel
    {
        private static Dictionary<int, int> parameters = new Dictionary<int, int>();
        private static bool ready = false;

        private static void FillValues()
        {
            parameters.Add(0, 0);
            parameters.Add(1, 1080);
            parameters.Add(2, 3700);
            parameters.Add(3, 6940);
            parameters.Add(4, 10610);
            parameters.Add(5, 14710);
            parameters.Add(6, 19240);
            parameters.Add(7, 24200);
            parameters.Add(8, 29600);
            parameters.Add(9, 35430);
            parameters.Add(10, 41690);
            parameters.Add(11, 48380);
            parameters.Add(12, 55500);
            parameters.Add(13, 63060);
            parameters.Add(14, 71050);
            parameters.Add(15, 79470);
            parameters.Add(16, 88320);
            parameters.Add(17, 97600);
            parameters.Add(18, 107320);
            parameters.Add(19, 117470);
            parameters.Add(20, 128050);
            parameters.Add(21, 139060);
            parameters.Add(22, 150500);
            parameters.Add(23, 162380);
            parameters.Add(24, 174690);
            parameters.Add(25, 187430);
            parameters.Add(26, 200600);
            parameters.Add(27, 214200);
            parameters.Add(28, 228240);
            parameters.Add(29, 245300);
            parameters.Add(30, 270000);
            ready = true;
        }

        public static int ConvertToLevel(int xp)
        {
            if (!ready) { FillValues(); }
            foreach (int key in parameters.Keys)
            {
                // Returns the first key whose threshold exceeds xp, so this relies on keys being
                // visited in ascending order. xp 5000 passes 0, 1080 and 3700 and stops at key 3
                // (6940). xp 0 already gives level 1, and negative xp gives 0.
                if (xp < parameters[key])
                {
                    return key;
                }
            }
            // Reached only when xp is at least 270000, so the level is capped at 30.
            return 30;
        }
        
        public static int RequiredToNextLevel(int level)
        {
            // The cap is checked before the table is touched, so level 30 and above yield 0
            // without filling it. A level below 0 throws KeyNotFoundException.
            if (level >= 30) { return 0; }
            if (!ready) { FillValues(); }
            return parameters[level];
        }

        public static int GetXPByLevel(int level)
        {
            if (!ready) { FillValues(); }
            // Levels above 30 return the top threshold, 270000. Otherwise the previous key is
            // read: level 1 gives 0, level 3 gives 3700, and level 0 or below throws
            // KeyNotFoundException.
            if (level > 30)
            {
                return parameters[30];
            }
            return parameters[level-1];
        }
    }
}
