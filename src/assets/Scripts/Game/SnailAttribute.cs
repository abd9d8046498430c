/*
 * Holds a snail's stat block (speed, strength range, dexterity, pump and mitigation values, push
 * delay, shakes needed for a defense). It also holds a dictionary of skill templates keyed by
 * skill code. Clone copies every scalar stat but gives the clone an empty skill dictionary.
 * GetSkill returns the result of the template's createCopy rather than the stored instance, so
 * stored templates are not handed out directly. Skill codes must be unique, because AddSkill uses
 * Dictionary.Add.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Game
{
    public class SnailAttribute
    {
        private float speed;
        private float speedMax;
        private float dexterity;
        private float strength;
        private float strengthMin;
        private float strengthMax;
        private int dexterityPointsMax;
        /// <summary>
        /// One of only two stats with a non-zero default (10). The others start at 0 until set.
        /// </summary>
        private float dexterityPointsReloadRate = 10;
        private float force;
        /// <summary>
        /// Defaults to 1. The remaining stats default to 0.
        /// </summary>
        private float delayBetweenPushes = 1;
        private float pumpIncrementValue;
        private float pumpMitigationModifier;
        private float pumpMaximumValue;
        private float speedMitigationModifier;
        /// <summary>
        /// Maps a skill code to its template. Created in the constructor, so it is never null.
        /// </summary>
        private Dictionary<int, SkillBase> skillList;
        private int shakesRequiredForDefense;

        public SnailAttribute()
        {
            skillList = new Dictionary<int, SkillBase>();
        }

        public float Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }

        public float SpeedMax
        {
            get { return speedMax; }
            set { speedMax = value; }
        }

        public float Dexterity
        {
            get
            {
                return dexterity;
            }
            set
            {
                dexterity = value;
            }
        }

        public float StrengthMin
        {
            get
            {
                return strengthMin;
            }
            set
            {
                strengthMin = value;
            }
        }

        public float StrengthMax
        {
            get
            {
                return strengthMax;
            }
            set
            {
                strengthMax = value;
            }
        }

        public float Strength
        {
            get
            {
                return strength;
            }
            set
            {
                strength = value;
            }
        }

        public int DexterityPointsMax
        {
            get
            {
                return dexterityPointsMax;
            }
            set
            {
                dexterityPointsMax = value;
            }
        }

        public float DexterityPointsReloadRate
        {
            get
            {
                return dexterityPointsReloadRate;
            }
            set
            {
                dexterityPointsReloadRate = value;
            }
        }

        public float SpeedMitigationModifier
        {
            get
            {
                return speedMitigationModifier;
            }
            set
            {
                speedMitigationModifier = value;
            }
        }

        public float Force
        {
            get
            {
                return force;
            }
            set
            {
                force = value;
            }
        }

        public float DelayBetweenPushes
        {
            get
            {
                return delayBetweenPushes;
            }
            set
            {
                delayBetweenPushes = value;
            }
        }

        /// <summary>
        /// A live view of the dictionary keys, so later AddSkill calls show up in it.
        /// </summary>
        public Dictionary<int, SkillBase>.KeyCollection SkillCodes
        {
            get
            {
                return skillList.Keys;
            }
        }
        /// <summary>
        /// A live view of the stored templates themselves, not copies.
        /// </summary>
        public Dictionary<int, SkillBase>.ValueCollection SkillItems
        {
            get
            {
                return skillList.Values;
            }
        }

        /// <summary>
        /// Returns the dictionary itself, so callers can change the stored templates and their
        /// entries directly.
        /// </summary>
        public Dictionary<int, SkillBase> SkillList
        {
            get
            {
                return skillList;
            }
        }

        public float PumpIncrementValue
        {
            get
            {
                return pumpIncrementValue;
            }
            set
            {
                pumpIncrementValue = value;
            }
        }

        public float PumpMitigationModifier
        {
            get
            {
                return pumpMitigationModifier;
            }
            set
            {
                pumpMitigationModifier = value;
            }
        }

        public float PumpMaximiumValue
        {
            get
            {
                return pumpMaximumValue;
            }
            set
            {
                pumpMaximumValue = value;
            }
        }

        public int ShakesRequiredForDefense
        {
            get { return shakesRequiredForDefense; }
            set { shakesRequiredForDefense = value; }
        }

        /// <summary>
        /// Only the scalar stats are copied. The clone gets a new, empty skill dictionary, so its
        /// skills must be added again.
        /// </summary>
        public SnailAttribute Clone()
        {
            SnailAttribute clonedAttribute = new SnailAttribute();
            clonedAttribute.DelayBetweenPushes = delayBetweenPushes;
            clonedAttribute.Dexterity = dexterity;
            clonedAttribute.DexterityPointsMax = dexterityPointsMax;
            clonedAttribute.DexterityPointsReloadRate = dexterityPointsReloadRate;
            clonedAttribute.Force = force;
            clonedAttribute.PumpIncrementValue = pumpIncrementValue;
            clonedAttribute.PumpMaximiumValue = pumpMaximumValue;
            clonedAttribute.PumpMitigationModifier = pumpMitigationModifier;
            clonedAttribute.SpeedMitigationModifier = speedMitigationModifier;
            clonedAttribute.ShakesRequiredForDefense = shakesRequiredForDefense;
            clonedAttribute.SpeedMax = speedMax;
            clonedAttribute.StrengthMax = strengthMax;
            clonedAttribute.StrengthMin = strengthMin;
            clonedAttribute.Speed = speed;
            clonedAttribute.Strength = strength;
            return clonedAttribute;

        }

        public void AddSkill(int skillCode, SkillBase s)
        {
            // Throws ArgumentException if skillCode is already present.
            skillList.Add(skillCode, s);
        }

        public SkillBase GetSkill(int skillCode)
        {
            // Throws KeyNotFoundException for an unknown code. Otherwise it returns whatever the
            // stored template's createCopy produces.
            return skillList[skillCode].createCopy();
        }
    }
}
