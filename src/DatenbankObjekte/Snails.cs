/*
 * Holds one snail's name, experience, five part codes, unused skill and attribute points,
 * attributes and skills, and stores all snails as one string under a single key through DbUtils.
 * Each snail is a block of nine comma-separated fields written by format, and blocks are joined
 * with ';'; loadAllSnails and loadSnail parse that string back. Saving either rewrites the list or
 * appends the calling snail's block, then passes its attributes and skills to their own save
 * methods, while LoadMeFull reads them back by name. A second key holds the current snail's name:
 * loadCurrentSnail turns it into a loaded object, and deleteSnail moves it to another snail when
 * the current one is removed.
 */
using AssemblyCSharp.Reference;
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp.DBUtils;

namespace AssemblyCSharp.DBObj
{
    /// <summary>
    /// contains an individual snail.
    /// </summary>
    public class Snails
    {
        /// <summary>
        /// Key of the ';'-joined string of all snail blocks.
        /// </summary>
        const string SNAILS_SAVE_PATH = "snails";
        /// <summary>
        /// Key holding only the name of the selected snail.
        /// </summary>
        const string CURRENT_SNAIL_SAVE_PATH = "currentSnail";

        private string name;
        private int experiencePoints;
        /// <summary>
        /// Stored as fields 2 to 6 of a block; SkinsDB.UnlockCurrentBodyParts reads indexes 0 to 3
        /// as body, shell, adornment and extension.
        /// </summary>
        private int[] partCodes;
        private List<Skills> snailSkills;
        private Attributes snailAttributes;

        private int unUsedAttributePoints;
        private int unUsedSkillPoints;

        /// <summary>
        /// A new snail starts with no name, zero experience, 5 unused attribute points, 7 unused
        /// skill points, no skills, a fresh Attributes object and five zero part codes.
        /// </summary>
        public Snails()
        {
            name = String.Empty;
            experiencePoints = 0;
            unUsedAttributePoints = 5;
            unUsedSkillPoints = 7;
            snailSkills = new List<Skills>();
            snailAttributes = new Attributes();
            partCodes = new int[5];
        }

        #region getters setters

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public int ExperiencePoints
        {
            get { return experiencePoints; }
            set { experiencePoints = value; }
        }

        public int[] PartCodes
        {
            get { return partCodes; }
            set
            {
                // A wrong length is only logged and the array is stored anyway, while format and
                // both loaders index positions 0 to 4.
                if (value.Length != 5)
                {
                    UnityEngine.Debug.LogError("The length of part codes must be 5!");
                }
                partCodes = value;
            }
        }

        public int UnUsedAttributePoints
        {
            get { return unUsedAttributePoints; }
            set { unUsedAttributePoints = value; }
        }

        public int UnUsedSkillPoints
        {
            get { return unUsedSkillPoints; }
            set { unUsedSkillPoints = value; }
        }

        public Attributes SnailAttributes
        {
            get { return snailAttributes; }
            set { snailAttributes = value; }
        }

        public List<Skills> SnailSkills
        {
            get { return snailSkills; }
            set { snailSkills = value; }
        }

        #endregion getters setters

        #region methods

        /// <summary>
        /// Fills this object from storage. When no stored block has snailName, only the name is set
        /// and every other field keeps its current value. Otherwise the stored fields are copied
        /// and attributes and skills are loaded by name from their own stores, which loadSnail
        /// alone does not do.
        /// </summary>
        public void LoadMeFull(String snailName)
        {
            Snails snail = loadSnail(snailName);
            if (snail == null)
            {
                name = snailName;
                return;
            }

            name = snail.Name;
            experiencePoints = snail.ExperiencePoints;
            partCodes = snail.PartCodes;
            unUsedAttributePoints = snail.UnUsedAttributePoints;
            unUsedSkillPoints = snail.UnUsedSkillPoints;

            snailAttributes = Attributes.loadAttributes(snailName);
            snailSkills = Skills.loadAllSnailSkills(snailName);
        }

        /// <summary>
        /// Public entry point to the private save.
        /// </summary>
        public void SaveMeFull()
        {
            save();
        }

        /// <summary>
        /// Writes this snail's block into the list string, then saves its attributes and skills.
        /// There are three cases. With no stored value, the block becomes the whole string. If the
        /// stored list already has this name, the whole string is rebuilt. Otherwise the block is
        /// appended after a ';'.
        /// </summary>
        private void save()
        {
            String dbData = DbUtils.GetDbString(SNAILS_SAVE_PATH, null);
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(String.Format("Saving snail {0} to PPrefs", this.Name));
            }

            // Tells the attribute and skill saves below whether the snail was already stored; it
            // stays false for the first snail and for appended snails.
            bool snailIsSaveYet = false;

            if (dbData != null)
            {
                //If there are any saved snails, we need to build the string string differently
                // => there are two cases: we are overwriting a snail that's already saved
                // => we are saving a new snail
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(" There are already saved snails.");
                }
                // Parses the stored list again to find out whether this name is present.
                List<Snails> allSnails = Snails.loadAllSnails();

                foreach (Snails s in allSnails)
                {
                    if (this.name == s.Name)
                    {
                        snailIsSaveYet = true;
                    }
                }

                if (snailIsSaveYet)
                {
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(" Our snail is already saved. Rebuilding whole PPrefs string from scratch.");
                    }
                    // Rebuilds the list in stored order. Each entry with this name is replaced by
                    // this object's current block, and every other snail gets its parsed block.
                    // Example: with stored a;b and b being saved, the result is a's block, ';',
                    // and the new block of b.
                    String newSnailString = null;
                    foreach (Snails s in allSnails)
                    {
                        if (s.Name.Equals(this.Name))
                        {
                            if (newSnailString == null)
                            {
                                newSnailString = this.format();
                            }
                            else
                            {
                                newSnailString += ";" + this.format();
                            }
                        } else
                        {
                            if (newSnailString == null)
                            {
                                newSnailString = s.format();
                            }
                            else
                            {
                                newSnailString += ";" + s.format();
                            }
                        }
                    }
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(String.Format("  Final PPrefs string: {0}", dbData));
                    }
                    DbUtils.SetDbString(SNAILS_SAVE_PATH, newSnailString);
                }
                else
                {
                    // Appending keeps the existing text unchanged; if the stored string exists but
                    // is empty, the result starts with ';', which loadAllSnails skips as an empty
                    // block.
                    dbData += ";" + this.format();
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(" This snail is not saved yet. Appending snail data to PPrefs string.");
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(String.Format(" Final PPrefs string: {0}", dbData));
                    }
                    DbUtils.SetDbString(SNAILS_SAVE_PATH, dbData);
                }
            }
            else
            {
                dbData = this.format();
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("This is the first snail saved.");
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(String.Format("Final PPrefs string: {0}", dbData));
                }
                DbUtils.SetDbString(SNAILS_SAVE_PATH, dbData);
            }

            // The attributes take the snail's name right before saving, so they are stored under
            // the current name.
            this.snailAttributes.Name = this.Name;
            this.snailAttributes.save(snailIsSaveYet);

            foreach (Skills skill in this.snailSkills)
            {
                skill.save(snailIsSaveYet);
            }
        }

        /// <summary>
        /// Builds the nine-field block name, experience, five part codes, unused skill points and
        /// unused attribute points, separated by a comma and a space. Example: a snail named Slimy
        /// with 120 experience, parts 1, 2, 3, 0, 4, 2 skill points and 5 attribute points gives
        /// Slimy, 120, 1, 2, 3, 0, 4, 2, 5
        /// </summary>
        private String format()
        {
            return String.Format
                        (
                            "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                            this.name,
                            this.experiencePoints,
                            this.partCodes[0], this.partCodes[1], this.partCodes[2], this.partCodes[3], this.partCodes[4],
                            this.unUsedSkillPoints,
                            this.unUsedAttributePoints
                        );
        }

        /// <summary>
        /// Loads all snails from the PlayerPrefs cookie.
        /// </summary>
        /// <returns></returns>
        public static List<Snails> loadAllSnails()
        {
            List<Snails> resultList = new List<Snails>();
            String unparsedData = DbUtils.GetDbString(SNAILS_SAVE_PATH, String.Empty);
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Loading data for all snails");
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(String.Format("PPrefs string: {0}", unparsedData));
            }

            // Each non-empty ';' block is split on ',' and mapped by position, and int.Parse
            // accepts the space that format writes after each comma. Attributes and skills are not
            // loaded, so they keep the defaults of a new snail. A block with fewer than nine
            // fields or a non-numeric number throws.
            string[] singleSnailDataParts = unparsedData.Split(';');
            foreach (String eachSingleSnailData in singleSnailDataParts)
            {
                if (eachSingleSnailData == String.Empty)
                {
                    continue;
                }

                String[] thisSnailDataParts = eachSingleSnailData.Split(',');

                Snails thisSnail = new Snails
                {
                    Name = thisSnailDataParts[0],
                    ExperiencePoints = int.Parse(thisSnailDataParts[1]),
                    PartCodes = new int[]
                    {
                        int.Parse(thisSnailDataParts[2]),
                        int.Parse(thisSnailDataParts[3]),
                        int.Parse(thisSnailDataParts[4]),
                        int.Parse(thisSnailDataParts[5]),
                        int.Parse(thisSnailDataParts[6])
                    },
                    UnUsedSkillPoints = int.Parse(thisSnailDataParts[7]),
                    UnUsedAttributePoints = int.Parse(thisSnailDataParts[8])
                };

                resultList.Add(thisSnail);
            }

            return resultList;
        }

        /// <summary>
        /// Saves the current snail.
        /// </summary>
        /// <param name="snail_name"></param>
        public static void saveCurrentSnail
        (string snail_name)
        {
            // Null and empty names are rejected with an exception; any other name is stored
            // without checking that such a snail exists.
            if (snail_name == null || snail_name == String.Empty)
            {
                throw new Exception("Cannot save a snail with empty name");
            }

            DbUtils.SetDbString(CURRENT_SNAIL_SAVE_PATH, snail_name);
        }

        /// <summary>
        /// Rewrites the snail list without the named snail. All snails are parsed first, the stored
        /// list is cleared, and every other snail is saved again in order, which appends it to the
        /// emptied string. The deleted snail's attributes and skills are deleted by name, and if it
        /// was current, another snail becomes current.
        /// </summary>
        public static void deleteSnail(String snail_name)
        {
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                String.Format("Deleteing snail: {0}", snail_name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
            }

            List<Snails> snailList = Snails.loadAllSnails();
            // The clear must follow the load, because the loop re-saves the kept snails from the
            // parsed list into this emptied string.
            DbUtils.SetDbString(SNAILS_SAVE_PATH, String.Empty);

            bool lookingForNewCurrentSnail = false;
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                String.Format("  Iterating snail list:"), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
            }

            foreach (Snails s in snailList)
            {
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                    String.Format(" -next snail: {0}", s.Name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                }

                if (s.Name == snail_name)
                {
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                        String.Format("   deleting snail: {0}", s.Name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                    }

                    // LoadMeFull always sets the requested name, so the loaded current snail
                    // carries the stored current name even though the list is being rewritten, and
                    // the comparison below still works.
                    Snails currentSnail = loadCurrentSnail();
                    if (currentSnail != null && currentSnail.Name == snail_name)
                    {
                        lookingForNewCurrentSnail = true;
                        if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                        {
                            AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                            String.Format("   This was the currently selected snail"), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                        }
                    }

                    Attributes.deleteAttributes(snail_name);
                    Skills.deleteSkill(snail_name);
                }
                else
                {
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                        String.Format("   saving snail: {0}", s.Name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                    }

                    // The first kept snail after the deleted current one takes over. Example: with
                    // list a, b, c and current b, deleting b makes c current.
                    if (lookingForNewCurrentSnail)
                    {
                        if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                        {
                            AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                            String.Format("   setting next snail in snaillist as current snail: {0}", s.Name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                        }
                        Snails.saveCurrentSnail(s.Name);
                        lookingForNewCurrentSnail = false;
                    }
                    s.save();
                }
            }
            // If no later snail took over, the first listed snail becomes current, or the second
            // when the first is the deleted one. Example: with list a, b, c and current c, the
            // flag is still set after the loop and a becomes current. With one snail or none, the
            // current name is cleared instead.
            if (lookingForNewCurrentSnail && snailList.Count > 1)
            {
                if (snailList[0].Name != snail_name)
                {
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                        String.Format("   setting first snail in snaillist as current snail: {0}", snailList[0].Name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                    }
                    Snails.saveCurrentSnail(snailList[0].Name);
                }
                else
                {
                    if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                    {
                        AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                        String.Format("   setting second snail in snaillist as current snail: {0}", snailList[1].Name), AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                    }
                    Snails.saveCurrentSnail(snailList[1].Name);
                }
            }
            else
            {
                // When the deleted snail was not the current one, nothing more changes.
                if (!lookingForNewCurrentSnail)
                {
                    return;
                }
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefSaves && AssemblyCSharp.Debug._DEBUG.detailedPlayerPrefSaves)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(
                    "There are too few snails. Clearing current snail", AssemblyCSharp.Debug.Severity.NONE, new Color(1f, 0.5f, 0f, 1f));
                }
                DbUtils.SetDbString(CURRENT_SNAIL_SAVE_PATH, String.Empty);
            }
        }

        /// <summary>
        /// Returns null when the current name key is absent or empty. Otherwise it returns a new
        /// snail filled by LoadMeFull, which holds only the name and defaults when that name is
        /// missing from the list.
        /// </summary>
        public static Snails loadCurrentSnail()
        {
            String currentSnail = DbUtils.GetDbString(CURRENT_SNAIL_SAVE_PATH, null);
            if (currentSnail != null && currentSnail != String.Empty)
            {
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(String.Format
                    ("CurrentSnail in PlayerPrefs is {0}", currentSnail));
                }

                Snails result = new Snails();
                result.LoadMeFull(currentSnail);
                return result;
            }
            else
            {
                if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
                {
                    AssemblyCSharp.Debug.LogInterface.Console.writeToConsole
                    ("CurrentSnail data in PlayerPrefs is empty. Returning NULL.");
                }

                return null;
            }
        }

        /// <summary>
        /// Clears the snail list and the current name; this method does not touch stored
        /// attributes, skills or SkinsDB unlocks.
        /// </summary>
        public static void resetSnails()
        {
            DbUtils.SetDbString(SNAILS_SAVE_PATH, String.Empty);
            DbUtils.SetDbString(CURRENT_SNAIL_SAVE_PATH, String.Empty);
        }

        /// <summary>
        /// Joins the first eight entries of s with a comma and a space; an array shorter than eight
        /// throws.
        /// </summary>
        public static String format(String[] s)
        {
            return String.Format
                        (
                            "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
                            s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7]
                        );
        }

        /// <summary>
        /// Case-sensitive exact match of the name against each parsed snail; the whole stored list
        /// is parsed on every call.
        /// </summary>
        public static bool isSnailExists(String s_name)
        {
            List<Snails> snails = Snails.loadAllSnails();

            foreach (Snails s in snails)
            {
                if (s_name == s.Name) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Loads snail from the Player Prefs Cookie.
        /// Does only load the data stored in the cookie, does not
        /// N O T
        /// (!!!)
        /// init the rest of the snail data.
        /// </summary>
        /// <param name="snail_name"></param>
        /// <returns></returns>
        private static Snails loadSnail
        (String snail_name)
        {
            // Unlike loadAllSnails, empty blocks are not skipped, but a block counts only when its
            // first field equals snail_name. The first match is returned, and null is returned
            // when none matches.
            String unparsedData = DbUtils.GetDbString(SNAILS_SAVE_PATH, String.Empty);
            if (AssemblyCSharp.Debug._DEBUG.logPlayerPrefLoads)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Loading data for snail " + snail_name);
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole(unparsedData);
            }

            string[] singleSnailDataParts = unparsedData.Split(';');
            foreach (String eachSingleSnailData in singleSnailDataParts)
            {
                String[] thisSnailDataParts = eachSingleSnailData.Split(',');
                if (thisSnailDataParts[0].Equals(snail_name))
                {
                    Snails thisSnail = new Snails
                    {
                        Name = thisSnailDataParts[0],
                        ExperiencePoints = int.Parse(thisSnailDataParts[1]),
                        PartCodes = new int[]
                        {
                            int.Parse(thisSnailDataParts[2]),
                            int.Parse(thisSnailDataParts[3]),
                            int.Parse(thisSnailDataParts[4]),
                            int.Parse(thisSnailDataParts[5]),
                            int.Parse(thisSnailDataParts[6])
                        },
                        UnUsedSkillPoints = int.Parse(thisSnailDataParts[7]),
                        UnUsedAttributePoints = int.Parse(thisSnailDataParts[8])
                    };
                    return thisSnail;
                }
            }
            return null;
        }

        #endregion methods
    }
}
