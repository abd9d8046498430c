/*
 * Scores positions 1 to 4: each has a fixed base, plus up to 500 extra points reduced in
 * proportion to the share of time spent debuffed. The table fills on the first call.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public static class ExperienceLevel_Calculator
    {
        private static Dictionary<int, int> parameters = new Dictionary<int, int>();
        private static bool ready = false;
        private static float extraPoints = 500;

        private static void FillValues()
        {
            parameters.Add(1, 1500);
            parameters.Add(2, 1320);
            parameters.Add(3, 1150);
            parameters.Add(4, 1000);
            ready = true;
        }
        
        public static int GetAttributeParams(int position, float timeInDebuff, float timeFull)
        {
            if (!ready) { FillValues(); }
            foreach (int key in parameters.Keys)
            {
                if (position == (int)key)
                {
                    // Position 2 with 25 of 100 seconds debuffed gives 1320 + (500 - 125) = 1695,
                    // cast to int. Positions not in the table fall through to 0.
                    return (int)(parameters[key] + (extraPoints - ((timeInDebuff / timeFull) * extraPoints)));
                }
            }
            return 0;
        }
    }
}
