/*
 * Keeps, for each snail name, the ids of unlocked body, shell, adornment and extension parts, and
 * stores them as one string under a single key through DbUtils. One shared instance from
 * getInstance holds an UnlockedSkinsDataObject plus the isLoaded and isChanged flags. load parses
 * the stored string into a fresh data object. Unlock calls add ids and raise isChanged, and save
 * writes the serialized data object back only while isChanged is set. Callers that pass an empty
 * snail name act on DEFAULT_SNAIL_NAME, and the reset helpers wipe both memory and storage,
 * optionally keeping the current menu snail's extensions.
 */
using AssemblyCSharp.DBObj.SkinsDBUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp.Reference;
using AssemblyCSharp.DBUtils;

namespace AssemblyCSharp.DBObj
{
    public class SkinsDB
    {
        /// <summary>
        /// Storage key for the whole serialized skin string; load, save, reset and
        /// resetExceptExtensions all read or write it.
        /// </summary>
        const string SKINS_PREF_KEY = "unlocked_skins";

        //def snail name
        public static string DEFAULT_SNAIL_NAME = "menuSnail";

        #region parameters

        /// <summary>
        /// Created lazily by getInstance; every caller shares this one object together with its
        /// data and flags.
        /// </summary>
        private static SkinsDB singletonInstance;

        /// <summary>
        /// In-memory unlock lists keyed by snail name; load, reset and resetExceptExtensions
        /// replace it with a new object rather than clearing it.
        /// </summary>
        private UnlockedSkinsDataObject dataObject = new UnlockedSkinsDataObject();
        /// <summary>
        /// Set when an unlock call reports a change or by resetExceptExtensions; save writes only
        /// while it is set and clears it afterwards.
        /// </summary>
        private bool isChanged;
        /// <summary>
        /// False until the first load, so the first load always reads storage.
        /// </summary>
        private bool isLoaded;

        #endregion parameters

        #region singleton

        /// <summary>
        /// Private, so the only instance is the one handed out by getInstance.
        /// </summary>
        private SkinsDB()
        {
        }

        #endregion singleton

        #region load&save

        /// <summary>
        /// Rebuilds the data object from storage on the first call or whenever isChanged is set. In
        /// the second case, unlocks not yet written by save are discarded, because the fresh object
        /// is filled from the stored string only. When data is loaded and unchanged, the call only
        /// logs and keeps the current data.
        /// </summary>
        public void load()
        {
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Skin load initiatied.");
            }

            // isChanged is cleared here because the rebuilt data will match storage exactly.
            if (!isLoaded || isChanged)
            {
                isChanged = false;

                //reset the unlocked skins
                dataObject = new UnlockedSkinsDataObject();
                // With the String.Empty default, an absent key parses to no snail blocks, because
                // blank blocks are skipped during parsing.
                string playerPrefsString = DbUtils.GetDbString(SKINS_PREF_KEY, String.Empty);
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("  Loaded PP string: " + playerPrefsString);
                }

                parsePlayerPrefsString(playerPrefsString);

                isLoaded = true;
            }
            else
            {
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads && AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("  Skin data is not changed. Ignoring...");
                }
            }
        }

        /// <summary>
        /// Serializes and stores the whole data object only when isChanged is set, then clears the
        /// flag; with no pending change nothing is written.
        /// </summary>
        public void save()
        {
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Skin save initiatied.");
            }

            if (isChanged)
            {
                string playerPrefString = toPlayerPrefsString();
                DbUtils.SetDbString(SKINS_PREF_KEY, playerPrefString);
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("  Final PP string for skins: " + playerPrefString);
                }
                isChanged = false;
            }
            else
            {
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("  Skin data is not changed, ignoreing...");
                }
            }
        }

        #endregion load&save

        #region Unlock & isunlocked

        /// <summary>
        /// Routes the id to the add method of the matching part list under the resolved snail name;
        /// any other part type only logs a warning. Nothing is persisted until save is called.
        /// </summary>
        public void unlockSkin(SnailPartType type, int id, string snailName = "")
        {
            string used_snail_name = DEFAULT_SNAIL_NAME;

            if (snailName != string.Empty)
            {
                used_snail_name = snailName;
            }

            bool changed = false;
            switch (type)
            {
                case SnailPartType.ADORNMENT:
                    changed = dataObject.addUnlockedAdornment(used_snail_name, id);
                    break;

                case SnailPartType.EXTENSION:
                    changed = dataObject.addUnlockedExtension(used_snail_name, id);
                    break;

                case SnailPartType.BODY:
                    changed = dataObject.addUnlockedBody(used_snail_name, id);
                    break;

                case SnailPartType.SHELL:
                    changed = dataObject.addUnlockedShell(used_snail_name, id);
                    break;

                default:
                    UnityEngine.Debug.LogWarning("Trying to unlock unimplemented skin part!");
                    break;
            }

            // OR-ing keeps an earlier pending change: a call whose add reports no change never
            // clears isChanged.
            isChanged = isChanged || changed;
        }

        /// <summary>
        /// This getter and the three below differ only in which list of the data object they
        /// return; each first maps an empty name to DEFAULT_SNAIL_NAME.
        /// </summary>
        public List<int> getUnlockedExtensionList(string snailName = "")
        {
            string used_snail_name = DEFAULT_SNAIL_NAME;

            if (snailName != string.Empty)
            {
                used_snail_name = snailName;
            }

            return dataObject.getUnlockedExtensionList(used_snail_name);
        }

        public List<int> getUnlockedAdornmentsList(string snailName = "")
        {
            string used_snail_name = DEFAULT_SNAIL_NAME;

            if (snailName != string.Empty)
            {
                used_snail_name = snailName;
            }

            return dataObject.getUnlockedAdornmentList(used_snail_name);
        }

        public List<int> getUnlockedBodyList(string snailName = "")
        {
            string used_snail_name = DEFAULT_SNAIL_NAME;

            if (snailName != string.Empty)
            {
                used_snail_name = snailName;
            }

            return dataObject.getUnlockedBodyList(used_snail_name);
        }

        public List<int> getUnlockedShellList(string snailName = "")
        {
            string used_snail_name = DEFAULT_SNAIL_NAME;

            if (snailName != string.Empty)
            {
                used_snail_name = snailName;
            }

            return dataObject.getUnlockedShellList(used_snail_name);
        }

        /// <summary>
        /// Checks if a part is unlocked. If not unlocked, and it is one of the default parts,
        /// this method will unlock it for you.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="partMode"></param>
        /// <param name="id"></param>
        /// <param name="snailName"></param>
        /// <returns></returns>
        public bool CheckHandlePartUnlocked(SnailPartType type, SelectedPartMode partMode, int id, string snailName = "")
        {
            bool unlocked = false;
            unlocked = isPartUnlocked(type, id, snailName);
            if (!unlocked)
            {
                // The part is looked up by encoding partMode and id into a code and decoding that
                // code into a SnailParts entry, whose price decides whether it counts as free.
                int code = BodypartLoader.CodeFromBodyPart(partMode, id);
                SnailParts part = BodypartLoader.DecodeFromCode(code);
                int oreCosts = part.price;
                // A free part is unlocked on the spot and reported as unlocked; this raises
                // isChanged through unlockSkin but does not save. A locked part with a price
                // leaves the result false and changes nothing.
                if (oreCosts == 0)
                {
                    unlockSkin(type, id, snailName);
                    unlocked = true;
                }
            }
            return unlocked;
        }

        /// <summary>
        /// Membership test on the list for the given part type and resolved name; any other part
        /// type yields false.
        /// </summary>
        public bool isPartUnlocked(SnailPartType type, int id, string snailName = "")
        {
            string used_snail_name = DEFAULT_SNAIL_NAME;

            if (snailName != string.Empty)
            {
                used_snail_name = snailName;
            }

            switch (type)
            {
                case SnailPartType.ADORNMENT:
                    return dataObject.getUnlockedAdornmentList(used_snail_name).Contains(id);

                case SnailPartType.EXTENSION:
                    return dataObject.getUnlockedExtensionList(used_snail_name).Contains(id);

                case SnailPartType.BODY:
                    return dataObject.getUnlockedBodyList(used_snail_name).Contains(id);

                case SnailPartType.SHELL:
                    return dataObject.getUnlockedShellList(used_snail_name).Contains(id);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Creates the shared instance on the first call. The instance starts empty and not loaded,
        /// so stored unlocks are visible only after load.
        /// </summary>
        public static SkinsDB getInstance()
        {
            if (singletonInstance == null)
            {
                singletonInstance = new SkinsDB();
            }
            return singletonInstance;
        }

        #endregion Unlock & isunlocked

        #region player prefs cookie

        /// <summary>
        /// Writes each managed snail as its name and a comma, then four blocks in the order B, S,
        /// A, E. Each block is a brace-wrapped list of ids, each followed by a comma, and the snail
        /// ends with ';'. Example: menuSnail with body 1, shells 1 and 2, no adornments and
        /// extension 0 gives menuSnail,B{1,}S{1,2,}A{}E{0,};
        /// </summary>
        private string toPlayerPrefsString()
        {
            string result = String.Empty;

            foreach (string snail_name in dataObject.getManagedSnailNames())
            {
                result += snail_name + ",";

                result += "B{";
                foreach (int id in dataObject.getUnlockedBodyList(snail_name))
                {
                    result += id.ToString() + ",";
                }
                result += "}";

                result += "S{";
                foreach (int id in dataObject.getUnlockedShellList(snail_name))
                {
                    result += id.ToString() + ",";
                }
                result += "}";

                result += "A{";
                foreach (int id in dataObject.getUnlockedAdornmentList(snail_name))
                {
                    result += id.ToString() + ",";
                }
                result += "}";

                result += "E{";
                foreach (int id in dataObject.getUnlockedExtensionList(snail_name))
                {
                    result += id.ToString() + ",";
                }
                result += "}";

                result += ";"; //Snail blocks are separated with ; chars
            }

            return result;
        }

        /// <summary>
        /// Splits the stored string into snail blocks on ';'; the trailing ';' from
        /// toPlayerPrefsString leaves an empty last block, which the field parser skips.
        /// </summary>
        private void parsePlayerPrefsString(String str)
        {
            String[] snailDataBlocks = str.Split(';');
            foreach (String snailData in snailDataBlocks)
            {
                splitAndProcessPlayerPrefStringFields(snailData);
            }
        }

        private void splitAndProcessPlayerPrefStringFields(String snailData)
        {
            // Blank blocks, such as the one after the final ';', are ignored.
            if (snailData.Trim() == String.Empty)
            {
                return;
            }

            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("  Parsing snail data: " + snailData);
            }

            // The name is everything before the first comma, so the format relies on names without
            // commas; a block with no comma makes IndexOf return -1 and Substring throw.
            int firstCommaPos = snailData.IndexOf(',');
            String snailName = snailData.Substring(0, firstCommaPos);
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("    Snail name: " + snailName);
            }

            String snailDataRest = snailData.Remove(0, firstCommaPos + 1);
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("   PPString after removing name part: " + snailDataRest);
            }

            //4 blocks are following: B stands for {B} body, {S} shell, {A} adornment, {E} extension
            for (int i = 0; i < 4; i++)
            {
                // Each pass cuts off one block up to its first '}'. Example: rest
                // B{1,}S{1,2,}A{}E{0,} gives B{1,}, ids [1] and letter B; removing those five
                // chars leaves S{1,2,}... for the next pass. Exactly four passes run, so an entry
                // with fewer than four blocks makes the block extraction fail.
                int firstIndexOfClosingBlock = snailDataRest.IndexOf('}');
                int[] listOfUnlockables = processBlock(snailDataRest.Substring(0, firstIndexOfClosingBlock + 1));

                foreach (int id in listOfUnlockables)
                {
                    // The part type comes from the block's leading letter, not its position, so
                    // block order does not matter; a block with any other letter adds nothing.
                    switch (snailDataRest.Substring(0, 1))
                    {
                        case "B":
                            // Parsed ids go straight into the data object rather than through
                            // unlockSkin, so loading never raises isChanged.
                            dataObject.addUnlockedBody(snailName, id);
                            break;

                        case "S":
                            dataObject.addUnlockedShell(snailName, id);
                            break;

                        case "A":
                            dataObject.addUnlockedAdornment(snailName, id);
                            break;

                        case "E":
                            dataObject.addUnlockedExtension(snailName, id);
                            break;
                    }
                }

                snailDataRest = snailDataRest.Remove(0, firstIndexOfClosingBlock + 1);
            }
        }

        /// <summary>
        /// Turns one block such as S{1,2,} into its ids. The first two chars (letter and '{') and
        /// the closing '}' are cut, leaving 1,2, which splits into 1, 2 and an empty entry that is
        /// skipped. An empty block A{} yields no ids, and a non-numeric entry makes int.Parse
        /// throw.
        /// </summary>
        private int[] processBlock(String blockString)
        {
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("    Processing block: " + blockString);
            }
            String blockStringWithoutFirstAndLastChars = blockString.Substring(2, blockString.Length - 3);
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("     Removing first and last chars: " + blockStringWithoutFirstAndLastChars);
            }
            String[] singleUnlockStrings = blockStringWithoutFirstAndLastChars.Split(',');
            List<int> unlocked_ids_block = new List<int>();
            foreach (String id in singleUnlockStrings)
            {
                String trimmed_id = id.Trim();
                if (trimmed_id == String.Empty)
                {
                    continue;
                }
                unlocked_ids_block.Add(int.Parse(trimmed_id));
            }
            return unlocked_ids_block.ToArray();
        }

        #endregion player prefs cookie

        #region additional methods

        /// <summary>
        /// Drops all unlocks in memory and overwrites the stored string with an empty one;
        /// isChanged is left as it was.
        /// </summary>
        public void reset()
        {
            dataObject = new UnlockedSkinsDataObject();
            DbUtils.SetDbString(SKINS_PREF_KEY, String.Empty);
        }

        /// <summary>
        /// Keeps only the extension unlocks of the snail currently selected in MenuPlayer. It first
        /// records which codes from BodypartLoader.extensionPartCode are unlocked for that snail,
        /// then wipes memory and storage, and then unlocks those codes again under the same name.
        /// Unlocks of all other part types and all other snails are lost, and isChanged is set so
        /// the next save writes the rebuilt data.
        /// </summary>
        public void resetExceptExtensions()
        {
            List<int> extensionCodes = new List<int>();

            foreach (int i in AssemblyCSharp.Reference.BodypartLoader.extensionPartCode)
            {
                if (isPartUnlocked(SnailPartType.EXTENSION, i, MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name))
                {
                    extensionCodes.Add(i);
                }
            }

            // The codes must be collected before this point, because the new data object holds no
            // unlocks.
            dataObject = new UnlockedSkinsDataObject();
            DbUtils.SetDbString(SKINS_PREF_KEY, String.Empty);
            isChanged = true;

            foreach (int code in extensionCodes)
            {
                unlockSkin(SnailPartType.EXTENSION, code, MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name);
            }
        }

        /// <summary>
        /// Unlocks id 1 of shell, body and adornment and id 0 of the extension for the given snail,
        /// then calls save, which writes only if isChanged is set.
        /// </summary>
        public void UnlockDefaultBodyParts(Snails currentSnail)
        {
            unlockSkin(SnailPartType.SHELL, 1, currentSnail.Name); //first shell
            unlockSkin(SnailPartType.BODY, 1, currentSnail.Name); //first body
            unlockSkin(SnailPartType.ADORNMENT, 1, currentSnail.Name); //first adornment
            unlockSkin(SnailPartType.EXTENSION, 0, currentSnail.Name); //first extension
            save();
        }

        /// <summary>
        /// Marks the snail's equipped parts as unlocked, reading PartCodes indexes 0 to 3 as body,
        /// shell, adornment and extension; index 4 is not used, and nothing is saved here.
        /// </summary>
        public void UnlockCurrentBodyParts(Snails currentSnail)
        {
            unlockSkin(SnailPartType.BODY, currentSnail.PartCodes[0], currentSnail.Name);
            unlockSkin(SnailPartType.SHELL, currentSnail.PartCodes[1], currentSnail.Name);
            unlockSkin(SnailPartType.ADORNMENT, currentSnail.PartCodes[2], currentSnail.Name);
            unlockSkin(SnailPartType.EXTENSION, currentSnail.PartCodes[3], currentSnail.Name);
        }

        #endregion additional methods
    }
}
