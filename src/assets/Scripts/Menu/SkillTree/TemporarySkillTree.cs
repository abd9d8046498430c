/*
 * Holds a working copy of one snail's skill levels and unspent skill points so the skill-tree menu
 * can try level changes before committing them. A static instance is replaced by createNewInstance
 * and read by getInstance. Callers ask canSkillLevelUp, canSkillLevelDown or canLearnSkillInTier
 * before calling LevelUpSkill or LevelDownSkill, because those two change state without checking
 * anything. Levels the snail already had at creation act as floors for the session, and
 * saveChanges writes the staged levels and remaining points back onto the snail and persists it.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;

public class TemporarySkillTree
{
    // 
    // Singleton implementation for skill tree
    //

    // private
    private static TemporarySkillTree singleton_instance;

    /// <summary>
    /// The points available when the session started; remaining minus this gives how many points
    /// were spent or refunded since.
    /// </summary>
    private int maximumUsableSkillPoints;
    private int remainingUsableSkillPoints;

    private Snails owner;
    /// <summary>
    /// Highest tier among skills with a level above zero, or 0 if none; canSkillLevelDown uses it
    /// to block lowering lower-tier skills.
    /// </summary>
    private int highestTier;

    /// <summary>
    /// Keyed by skill code; checkSkillExistence adds level-0 entries for unknown codes, so even
    /// read-only queries can grow this map.
    /// </summary>
    private Dictionary<int, TemporarySkill> skillList = new Dictionary<int, TemporarySkill>();

    private TemporarySkillTree(Snails snail)
    {
        owner = snail;
        maximumUsableSkillPoints = snail.UnUsedSkillPoints; // a new skill point is given with every level up.
        remainingUsableSkillPoints = snail.UnUsedSkillPoints;
        foreach (Skills snailSkill in snail.SnailSkills)
        {
            // The stored level becomes the skill's minimum, so the session can never drop below
            // what was already learned.
            skillList.Add(snailSkill.SkillCode, new TemporarySkill(snailSkill.SkillCode, snailSkill.SkillLevel));
        }
        findHighestLearnedTier();
    }

    #region public properties

    public bool IsChanged
    {
        get
        {
            return !(remainingUsableSkillPoints == maximumUsableSkillPoints);
        }
    }

    public int UnUsedSkillPoints
    {
        get
        {
            return remainingUsableSkillPoints;
        }
    }
    #endregion public properties
    #region public methods

    public bool canSkillLevelUp(int skillCode)
    {
        checkSkillExistence(skillCode);

        if ( ! skillList[skillCode].canLevelUp() ) // if reached max lvl
        {
            return false;
        }

        if (remainingUsableSkillPoints <= 0) // if not enough skill points
        {
            return false;
        }

        return true;
    }

    public bool canSkillLevelDown(int skillCode)
    {
        checkSkillExistence(skillCode);

        if (!skillList[skillCode].canLevelDown()) // if no other level can be removed
        {
            return false;
        }

        // Only skills in the highest learned tier can be lowered; with highestTier 2, a tier-1
        // skill is refused while any tier-2 skill is learned.
        if (skillList[skillCode].Tier < highestTier)
        {
            // there are skills from higher tier which are learned, refuse to level down.
            return false;
        }

        // Together with the per-skill floor, this stops refunding more points than were spent in
        // this session.
        if (remainingUsableSkillPoints >= maximumUsableSkillPoints)
        {
            // no skills have been learned in this session.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Performs no limit checks; calling it without canSkillLevelUp can push remaining points below
    /// zero or a level past its maximum.
    /// </summary>
    public void LevelUpSkill(int skillCode)
    {
        checkSkillExistence(skillCode);
        skillList[skillCode].levelUp();
        remainingUsableSkillPoints -= 1;
        // Raising can update the tier in place, while LevelDownSkill must rescan because another
        // skill may still hold the old highest tier.
        if (skillList[skillCode].Tier > highestTier)
        {
            highestTier = skillList[skillCode].Tier;
        }
    }

    public void LevelDownSkill(int skillCode)
    {
        checkSkillExistence(skillCode);
        skillList[skillCode].levelDown();
        remainingUsableSkillPoints += 1;
        findHighestLearnedTier();
    }

    public int getSkillLevel(int skillCode)
    {
        checkSkillExistence(skillCode);
        return skillList[skillCode].Level;
    }

    /// <summary>
    /// Tier 0 is always open; any higher tier needs at least 3 levels spent in the tier just below
    /// and no other learned skill already in that tier, e.g. tier-0 skills at levels 2 and 1 give 3
    /// and open tier 1.
    /// </summary>
    public bool canLearnSkillInTier(int tier, int skill_code)
    {
        if (tier < 0)
        {
            throw new System.Exception("Invalid tier " + tier);
        }

        if (tier == 0)
        {
            // learning any skill in first tier is permitted.
            return true;
        }

        int numberOfSkillPointsInPreviousTier = 0;

        foreach (KeyValuePair<int, TemporarySkill> kvp in skillList)
        {
            if (kvp.Value.Level == 0)
                continue;
            int kvpTier = SkillCode.GetSkillParams(kvp.Key, kvp.Value.Level).Tier;
            if (kvpTier == tier - 1)
            {
                numberOfSkillPointsInPreviousTier += kvp.Value.Level;
            }
            if (kvpTier == tier)
            {
                if (kvp.Key != skill_code)
                {
                    // there is already another skill learned in this tier.
                    return false;
                }
            }
        }

        if (numberOfSkillPointsInPreviousTier >= 3)
        {
            return true;
        }

        return false;
    }

    public void saveChanges()
    {
        // Nothing is written when the remaining points equal the starting points.
        if (!IsChanged)
            return;
        owner.UnUsedSkillPoints = this.remainingUsableSkillPoints;

        // Existing Skills objects are reused by code so owned skills keep their other data; only
        // skills above level 0 are put back, and new ones get the charge decoded for level 1.
        List<Skills> savedSkills = new List<Skills>(owner.SnailSkills);
        owner.SnailSkills.Clear();
        foreach (var kvp in skillList)
        {
            if (kvp.Value.Level == 0)
                continue;
            Skills skill = savedSkills.Find(s => s.SkillCode == kvp.Key) ?? new Skills(owner.Name, kvp.Key, 0, SkillCode.Decode(kvp.Key, 1).SkillCharge);
            skill.SkillLevel = kvp.Value.Level;
            owner.SnailSkills.Add(skill);
        }
        owner.SaveMeFull();
    }

    public bool isSkillDirty(int skillCode)
    {
        checkSkillExistence(skillCode);
        return skillList[skillCode].isDirty;
    }

    public bool isSkillAtMaximumLevel(int skillCode)
    {
        checkSkillExistence(skillCode);
        return skillList[skillCode].isAtMaximumLevel;
    }

    #endregion public methods
    #region public static methods

    public static TemporarySkillTree getInstance()
    {
        return singleton_instance;
    }

    public static TemporarySkillTree createNewInstance(Snails s)
    {
        singleton_instance = new TemporarySkillTree(s);
        return singleton_instance;
    }

    #endregion public static methods
    #region private methods

    /// <summary>
    /// Inserts unknown codes with a minimum of 0 instead of throwing.
    /// </summary>
    private void checkSkillExistence(int skillCode)
    {
        if (!skillList.ContainsKey(skillCode))
        {
            skillList.Add(skillCode, new TemporarySkill(skillCode, 0));
        }
    }

    private void findHighestLearnedTier()
    {
        highestTier = 0;
        foreach (TemporarySkill skill in skillList.Values)
        {
            if (skill.Level != 0)
            {
                if (skill.Tier > highestTier)
                {
                    highestTier = skill.Tier;
                }
            }
        }
    }

    #endregion private methods

    /// <summary>
    /// Tracks one skill's level between the level it had at session start and the maximum from its
    /// level-1 parameters.
    /// </summary>
    private class TemporarySkill
    {
        private int minimumLevel;
        private int actualLevel;
        private SkillParameters parameters;

        public TemporarySkill(int skillCode, int minimumLevel)
        {
            this.minimumLevel = minimumLevel;
            this.actualLevel = minimumLevel;
            this.parameters = SkillCode.GetSkillParams(skillCode, 1);
        }

        #region public properties
        public int Level
        {
            get
            {
                return actualLevel;
            }
        }

        public int Tier
        {
            get
            {
                return this.parameters.Tier;
            }
        }

        /// <summary>
        /// True only when raised above the starting level in this session.
        /// </summary>
        public bool isDirty
        {
            get
            {
                return this.actualLevel > minimumLevel;
            }
        }

        public bool isAtMaximumLevel
        {
            get
            {
                return this.actualLevel >= this.parameters.MaximumLevel;
            }
        }
        #endregion public properties

        #region public methods
        public bool canLevelUp()
        {
            return actualLevel < this.parameters.MaximumLevel;
        }

        public bool canLevelDown()
        {
            return actualLevel > minimumLevel;
        }

        public void levelUp()
        {
            actualLevel += 1;
        }

        public void levelDown()
        {
            actualLevel -= 1;
        }
        #endregion public methods
    }
}
