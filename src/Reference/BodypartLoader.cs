/*
 * Builds a static in-memory catalogue of snail parts on first use and maps between a part's kind
 * and number and one integer code. Each code is the kind's base hundred plus the part number, so
 * shell 3 is stored under 203 and skin 7 under 507. Every public member calls FillValues first if
 * the table is not yet filled. The ready flag keeps the table from being filled twice, which
 * matters because Dictionary.Add throws on a duplicate key.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class BodypartLoader
    {
        /// <summary>
        /// These are the base codes for each part kind. Part numbers in the filled table stay below
        /// 100, so codes from different kinds never overlap.
        /// </summary>
        private const int BODY_CODES = 100;
        private const int SHELL_CODES = 200;
        private const int ADORNMENT_CODES = 300;
        private const int EXTENSION_CODES = 400;
        private const int SKIN_CODES = 500;

        private static Dictionary<int, SnailParts> parts = new Dictionary<int, SnailParts>();
        private static List<int> extensionCodes = new List<int>();
        private static bool ready = false;

        private static void FillValues()
        {
            // Covers bodies 1 to 25 and, in the next loop, shells 1 to 21. The first of each costs
            // 0 and every other one costs 500.
            for (int i = 1; i <= 25; i++)
            {
                Add(BODY_CODES, SelectedPartMode.BODY, i, i == 1 ? 0 : 500, "Body " + i);
            }
            for (int i = 1; i <= 21; i++)
            {
                Add(SHELL_CODES, SelectedPartMode.SHELL, i, i == 1 ? 0 : 500, "Shell " + i);
            }
            // Adornments start at 0, which is the no-adornment entry. Numbers 0 and 1 are free and
            // the rest cost 300.
            for (int i = 0; i <= 10; i++)
            {
                Add(ADORNMENT_CODES, SelectedPartMode.ADORNMENT, i, i <= 1 ? 0 : 300, i == 0 ? "No adornment" : "Adornment " + i);
            }
            // Both arrays are read by the same index, so they must stay the same length. Extension
            // i is stored under 400 + i, and i is also appended to extensionCodes.
            int[] boostPrices = { 0, 1000, 2500, 5000 };
            string[] boostNames = { "No speed package", "Bronze speed package", "Silver speed package", "Gold speed package" };
            for (int i = 0; i < boostPrices.Length; i++)
            {
                Add(EXTENSION_CODES, SelectedPartMode.EXTENSION, i, boostPrices[i], boostNames[i]);
                extensionCodes.Add(i);
            }
            // Only skin number 7 is registered, under code 507.
            Add(SKIN_CODES, SelectedPartMode.SKIN, 7, 3000, "Skin 7");
            ready = true;
        }

        private static void Add(int codes, SelectedPartMode mode, int partcode, int price, string name)
        {
            parts.Add(codes + partcode, new SnailParts { name = name, partcode = partcode, price = price, snailpart = mode });
        }

        /// <summary>
        /// Returns the field's own list rather than a copy, so a caller that changes it changes the
        /// catalogue's list.
        /// </summary>
        public static List<int> extensionPartCode
        {
            get
            {
                if (!ready) { FillValues(); }
                return extensionCodes;
            }
        }

        /// <summary>
        /// Scans every entry and returns the first key whose kind and number match. It returns -1
        /// when nothing matches, which BuildPartSelectorBar uses to skip numbers.
        /// </summary>
        public static int CodeFromBodyPart(SelectedPartMode mode, int partcode)
        {
            if (!ready) { FillValues(); }
            foreach (KeyValuePair<int, SnailParts> part in parts)
            {
                if (part.Value.snailpart == mode && part.Value.partcode == partcode)
                {
                    return part.Key;
                }
            }
            return -1;
        }

        /// <summary>
        /// For an unknown code, TryGetValue leaves part at its default, so the result is null
        /// rather than an exception.
        /// </summary>
        public static SnailParts DecodeFromCode(int code)
        {
            if (!ready) { FillValues(); }
            SnailParts part;
            parts.TryGetValue(code, out part);
            return part;
        }
    }
}
