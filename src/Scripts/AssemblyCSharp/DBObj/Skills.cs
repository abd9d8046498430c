/*
 * Holds one skill record for a named snail (code, level and charge) and persists the skills of all
 * snails as one string under the "skills" key through DbUtils. format writes each record as "name,
 * code, level, charge", and records are joined with ';'. The static loaders split that string
 * back, and int.Parse accepts the space left after each comma. save reads the current string and
 * either appends this record or rebuilds the whole string from loadAllSkills, replacing records
 * with the same name and code. deleteSkill rewrites the string without one snail's records, and
 * resetSkills clears it.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp.Debug;
using UnityEngine;

namespace AssemblyCSharp.DBObj
{
    /// <summary>
    /// One skill entry, built either by the loaders from stored records or by callers before they
    /// call save.
    /// </summary>
    public class Skills
    {
        private const string SKILLS_SAVE_PATH = "skills";
        private string name = null;
        private int skillCode = 0;
        private int skillLevel = 0;
        private int skillCharge = 0;

        public Skills(string name, int skillCode, int skillLevel, int skillCharge)
        {
            this.name = name;
            this.skillCode = skillCode;
            this.skillLevel = skillLevel;
            this.skillCharge = skillCharge;
        }

        /// <summary>
        /// Charge defaults to -1, while the other fields start at zero or empty; the loaders
        /// overwrite all four fields through the object initializer.
        /// </summary>
        public Skills()
        {
            this.name = string.Empty;
            this.skillCode = 0;
            this.skillLevel = 0;
            this.skillCharge = -1;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int SkillCode
        {
            get { return skillCode; }
            set { skillCode = value; }
        }

        public int SkillLevel
        {
            get { return skillLevel; }
            set { skillLevel = value; }
        }

        public int SkillCharge
        {
            get { return skillCharge; }
            set { skillCharge = value; }
        }

        /// <summary>
        /// Returns only records whose first field equals snail_name exactly (ordinal,
        /// case-sensitive), in stored order. An absent key reads as an empty string and yields an
        /// empty list. A record with fewer than four fields or a non-numeric field makes the parse
        /// throw.
        /// </summary>
        public static List<Skills> loadAllSnailSkills(string snail_name)
        {
            string allSkillsPrefsString = DbUtils.GetDbString(SKILLS_SAVE_PATH, string.Empty);
            if (_DEBUG.logPlayerPrefLoads)
            {
                LogInterface.Console.writeToConsole("Loading all skills for snail " + snail_name, Severity.NONE);

                if (_DEBUG.detailedPlayerPrefLoads)
                    LogInterface.Console.writeToConsole(
                                                        string.Format(" Loaded PPrefs string: {0}",
                                                                      allSkillsPrefsString),
                                                        Severity.NONE);
            }

            var skillList = new List<Skills>();
            // Splitting "A, 1, 2, -1;B, 3, 1, 0" gives two segments. For the first, ss is ["A", "
            // 1", " 2", " -1"], and int.Parse accepts those leading spaces. The name field has no
            // leading space because it comes first.
            var unformattedSkill = allSkillsPrefsString.Split(';');
            foreach (var s in unformattedSkill)
            {
                if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads)
                    LogInterface.Console.writeToConsole(
                                                        string.Format("  Skill string to split: {0}",
                                                                      s),
                                                        Severity.NONE);

                if (s == string.Empty)
                    continue;

                var ss = s.Split(',');
                if (ss[0].Equals(snail_name))
                {
                    // only load a skill when the skill is for the player's snail
                    Skills new_skill = new Skills {Name = ss[0], SkillCode = int.Parse(ss[1]), SkillLevel = int.Parse(ss[2]), SkillCharge = int.Parse(ss[3])};
                    skillList.Add(new_skill);

                    if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads)
                        LogInterface.Console.writeToConsole(
                                                            string.Format(
                                                                          "   Skill added to snail's skillist: Code {0}, Level {1}",
                                                                          new_skill.SkillCode, new_skill.SkillLevel),
                                                            Severity.NONE);
                }
                else
                {
                    if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads)
                        LogInterface.Console.writeToConsole(
                                                            string.Format(
                                                                          "   Other snail's skill: Code {0}", ss[1]),
                                                            Severity.NONE);
                }
            }

            return skillList;
        }

        /// <summary>
        /// Same parsing as loadAllSnailSkills but keeps every record regardless of name. save uses
        /// this list to rebuild the stored string in the same order.
        /// </summary>
        public static LinkedList<Skills> loadAllSkills()
        {
            string allSkillsPrefsString = DbUtils.GetDbString(SKILLS_SAVE_PATH, string.Empty);
            if (_DEBUG.logPlayerPrefLoads && _DEBUG.logPlayerPrefLoads)
            {
                LogInterface.Console.writeToConsole("Loading all skills for all snails", Severity.NONE);

                if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads)
                    LogInterface.Console.writeToConsole(
                                                        string.Format(" Loaded PPrefs string: {0}",
                                                                      allSkillsPrefsString),
                                                        Severity.NONE);
            }

            var allSkillsLinkedList = new LinkedList<Skills>();
            var unformattedSkill = allSkillsPrefsString.Split(';');
            foreach (var s in unformattedSkill)
            {
                if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads)
                    LogInterface.Console.writeToConsole(
                                                        string.Format("  Skill string to split: {0}",
                                                                      s),
                                                        Severity.NONE);

                if (s == string.Empty)
                    continue;

                var ss = s.Split(',');
                Skills new_skill = new Skills
                {
                    Name = ss[0],
                    SkillCode = int.Parse(ss[1]),
                    SkillLevel = int.Parse(ss[2]),
                    SkillCharge = int.Parse(ss[3])
                };
                allSkillsLinkedList.AddLast(new_skill);

                if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads)
                    LogInterface.Console.writeToConsole(
                                                        string.Format(
                                                                      "   Skill added to snail's skillist: Code {0}, Level {1}",
                                                                      new_skill.SkillCode, new_skill.SkillLevel),
                                                        Severity.NONE);
            }

            return allSkillsLinkedList;
        }


        /// <summary>
        /// isSnailAlreadySaved picks the strategy when a stored string exists. True rebuilds the
        /// string from every stored record. False appends this record without looking for an
        /// existing one with the same code.
        /// </summary>
        public void save(bool isSnailAlreadySaved)
        {
            if (_DEBUG.logPlayerPrefSaves)
            {
                LogInterface.Console.writeToConsole(
                                                    string.Format(
                                                                  "Saving Skill: Snail {0}, SkillCode: {1}, SkillLevel: {2}",
                                                                  name, skillCode, skillLevel),
                                                    Severity.NONE);
            }

            //we shouldn't be saving skill with level 0
            //the skill was downgraded to level 0
            //so this skill no longer exists
            if (skillLevel == 0)
            {
                if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                    LogInterface.Console.writeToConsole(" Skill level is 0. Ignoring...", Severity.NONE);

                // Nothing is written, so a stored record of this skill at a higher level stays in
                // storage unchanged.
                return;
            }

            // The null default tells an absent key apart from one holding an empty string; after
            // resetSkills the key holds "" and takes the non-null branch.
            var saveString = DbUtils.GetDbString(SKILLS_SAVE_PATH, null);
            if (saveString != null)
            {
                if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                    LogInterface.Console.writeToConsole(" There are existing saved skills", Severity.NONE);

                if (isSnailAlreadySaved)
                {
                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                        LogInterface.Console.writeToConsole("  This snail already have saved skills", Severity.NONE);

                    //we are saving skills where there is at least one existing skill in save data
                    //that means we need to reconstructs our skilllist
                    //we need to the update skills level or add a new skill if it's not yet existing
                    string final = null;
                    bool isSkillExisting = false;
                    //format the skill pref string
                    //reconstruct the linked list

                    var linkedList = loadAllSkills();
                    // Walks all stored records in order. Each record whose name and code both
                    // match this skill is replaced by this.format(), and all others are copied
                    // through skill.format(). The first piece starts the string and later pieces
                    // get a ';' prefix. Example: with "A, 1, 2, -1;B, 1, 1, 0" stored, saving A
                    // with code 1 and level 3 gives "A, 1, 3, -1;B, 1, 1, 0".
                    foreach (var skill in linkedList)
                    {
                        if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                            LogInterface.Console.writeToConsole(
                                                                string.Format(
                                                                              "   --> Comparing skill: Name: {2}, Code: {0}, Level: {1}",
                                                                              skill.SkillCode, skill.SkillLevel,
                                                                              skill.Name),
                                                                Severity.NONE);

                        // Records of other snails go through the else branch and are copied
                        // unchanged, so they survive the rewrite.
                        if (skill.Name == this.Name)
                        {
                            if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                                LogInterface.Console.writeToConsole("   -> matching snail name... ", Severity.NONE);

                            if (final == null)
                            {
                                if (skill.skillCode == this.skillCode)
                                {
                                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                                        LogInterface.Console.writeToConsole("   -> matching skill code... ",
                                                                            Severity.NONE);

                                    final = this.format();
                                    isSkillExisting = true;
                                }
                                else
                                {
                                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                                        LogInterface.Console.writeToConsole("   -> not matching skill code... ",
                                                                            Severity.NONE);

                                    final = skill.format();
                                }
                            }
                            else
                            {
                                if (skill.skillCode == this.skillCode)
                                {
                                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                                        LogInterface.Console.writeToConsole("   -> matching skill code... ",
                                                                            Severity.NONE);

                                    final += ";" + this.format();
                                    isSkillExisting = true;
                                }
                                else
                                {
                                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                                        LogInterface.Console.writeToConsole("   -> not matching skill code... ",
                                                                            Severity.NONE);

                                    final += ";" + skill.format();
                                }
                            }
                        }
                        else
                        {
                            if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                                LogInterface.Console.writeToConsole("   -> not matching snail name... ", Severity.NONE);

                            if (final == null)
                            {
                                final = skill.format();
                            }
                            else
                            {
                                final += ";" + skill.format();
                            }
                        }
                    }

                    // No record matched, so this one is appended; saving A with code 2 and level 1
                    // in the example adds ";A, 2, 1, -1". If the stored string held no records,
                    // final is still null and the result is ";A, 2, 1, -1", whose empty first
                    // segment the loaders skip.
                    if (!isSkillExisting)
                    {
                        final += string.Format(";{0}", this.format()); //add the skill
                    }

                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                        LogInterface.Console.writeToConsole(
                                                            string.Format("  Final PPrefs string: {0}",
                                                                          final),
                                                            Severity.NONE);

                    // Overwrites the whole stored string, so only records reproduced in final
                    // remain.
                    DbUtils.SetDbString(SKILLS_SAVE_PATH, final);
                }
                else
                {
                    //skill for new snail
                    saveString = saveString + ";" + this.format();
                    if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                        LogInterface.Console.writeToConsole(
                                                            string.Format(" Final PPrefs string: {0}",
                                                                          saveString),
                                                            Severity.NONE);

                    // Appends with a ';' separator even when the stored string is empty, giving a
                    // leading empty segment that the loaders skip. A record with the same name and
                    // code that is already stored is kept alongside the new one.
                    DbUtils.SetDbString(SKILLS_SAVE_PATH, saveString);
                }
            }
            else
            {
                if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                    LogInterface.Console.writeToConsole(" No existing skills have been saved yet", Severity.NONE);

                //no existing skill save
                saveString = this.format(); //create the saving string
                if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
                    LogInterface.Console.writeToConsole(
                                                        string.Format("Final PPrefs string: {0}", saveString),
                                                        Severity.NONE);

                // First record ever stored: the string is just this one record with no separator.
                DbUtils.SetDbString(SKILLS_SAVE_PATH, saveString);
            }
        }

        /// <summary>
        /// Keeps every record whose name differs from snailName and writes the rest back, re-joined
        /// with ';'. The substring Contains check only decides whether to rewrite at all; the exact
        /// Equals check on each record decides what is removed. If every record belongs to
        /// snailName, final stays null and that null is what is passed to SetDbString.
        /// </summary>
        public static void deleteSkill(string snailName)
        {
            var allSkillString = DbUtils.GetDbString(SKILLS_SAVE_PATH, string.Empty);
            if (allSkillString != null && allSkillString.Contains(snailName))
            {
                var final = ((string) null);
                var allSkillsArray = allSkillString.Split(';');
                foreach (var s in allSkillsArray)
                {
                    if (s == string.Empty)
                        continue;

                    var ss = s.Split(',');

                    if (!ss[0].Equals(snailName))
                    {
                        if (final == null)
                        {
                            // The first kept record starts the string and later ones get a ';'
                            // prefix, the same joining rule save uses.
                            final = format(ss);
                        }
                        else
                        {
                            final += ";" + format(ss);
                        }
                    }
                }
                DbUtils.SetDbString(SKILLS_SAVE_PATH, final);
            }
        }

        /// <summary>
        /// Stores an empty string rather than removing the key, so a later save sees an existing,
        /// empty value.
        /// </summary>
        public static void resetSkills()
        {
            DbUtils.SetDbString(SKILLS_SAVE_PATH, string.Empty);
        }

        /// <summary>
        /// Produces one stored record; name "A", code 4, level 2 and charge -1 give "A, 4, 2, -1".
        /// A name containing ',' or ';' would be split apart when loaded.
        /// </summary>
        private string format()
        {
            return string.Format("{0}, {1}, {2}, {3}", name, skillCode, skillLevel, skillCharge);
        }

        /// <summary>
        /// Rebuilds a record from fields that are already split; s needs at least four elements,
        /// and any extra ones are dropped.
        /// </summary>
        public static string format(string[] s)
        {
            return string.Format("{0}, {1}, {2}, {3}", s[0], s[1], s[2], s[3]);
        }
    }
}
