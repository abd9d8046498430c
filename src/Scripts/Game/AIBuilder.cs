/*
 * Turns one AIProperties set into an AI-controlled snail. The constructor copies every setting
 * into fields. buildAttributes fills a SnailAttribute with strength, dexterity and speed levels
 * plus skills, and buildAI copies the behaviour settings into a new SnailAI. Skills come either
 * from the manual skillList, each given a percentage of skillPoints, or, when setManualAISkills is
 * false, from createSkillTree, which spends skillPoints growing a tiered tree and keeps three
 * random skills from it. buildAttributes spends attributePoints out of the field itself, so the
 * builder holds a lower total after the call, and the debug flags only add console and file
 * logging.
 */
using static AssemblyCSharp.Debug.LogInterface;
using AssemblyCSharp.Reference;
using System;
using System.Collections.Generic;
using Console = AssemblyCSharp.Debug.LogInterface.Console;

namespace AssemblyCSharp.Game
{
    public class AIBuilder
    {
        Mentality mentality;
        /// <summary>
        /// Both preference arrays are passed to the SnailAI by reference in buildAI, so the builder
        /// and the AI share the same array instances.
        /// </summary>
        int[] skillUsePreference;
        int[] targetSelectPreference;
        /// <summary>
        /// The only constructor overwrites these 5 and 10 defaults from AIProperties.
        /// </summary>
        float pumpingMin = 5, pumpingMax = 10;

        // skill distribution
        int[] skillDistribution;
        /// <summary>
        /// Percentages indexed by AttributeNumbers. Only the Strength and Dexterity entries shape
        /// the result; the Speed entry is only logged, because speed takes whatever points remain.
        /// </summary>
        int[] attributeDistribution;
        /// <summary>
        /// buildAttributes consumes attributePoints. skillPoints is read but not changed, because
        /// createSkillTree spends a local copy.
        /// </summary>
        int skillPoints, attributePoints;

        // pre-defined skills
        int[] skillList;

        /// <summary>
        /// Selects, in buildAttributes, between the percentage-based skillList path and the
        /// generated skill tree.
        /// </summary>
        bool setManualAISkills;
        /// <summary>
        /// Read and raised by createSkillTreeOld, which lifts it to the highest tier found among
        /// all skill codes.
        /// </summary>
        float tierMax;


        float lostPumpByDefensePercent;
        float reakcionTimeMin, reakcionTimeMax, reakcionTimeMeanwhileDefense;

        /// <summary>
        /// Caps how many skills createSkillTreeOld may add to its list.
        /// </summary>
        int numberOfSkills;

        // Actions
        bool enableAIActions, enableSkillUse, enableDefense, enableArcadeMode;
        float arcadeDifficulity, arcadeDistance;
        public float arcadeMinimumSpeedForce;
        public float timeToWait;


        /// <summary>
        /// Gates the file logging in both skill tree builders.
        /// </summary>
        private bool skilltree;


        /// <summary>
        /// Copies each AIProperties value one to one. The int arrays are shared with aip rather
        /// than copied, so later edits to aip's arrays change this builder's data.
        /// </summary>
        public AIBuilder(AIProperties aip)
        {
            this.mentality = aip.mentality;
            this.skillUsePreference = aip.skillUsePreference;
            this.targetSelectPreference = aip.targetSelectPreference;
            this.skillDistribution = aip.skillDistribution;
            this.attributeDistribution = aip.attributeDistribution;
            this.skillPoints = aip.skillPoints;
            this.attributePoints = aip.attributePoints;
            this.skillList = aip.skillList;

            this.pumpingMin = aip.pumpingMin;
            this.pumpingMax = aip.pumpingMax;

            this.reakcionTimeMin = aip.reakcionTimeMin;
            this.reakcionTimeMax = aip.reakcionTimeMax;

            this.lostPumpByDefensePercent = aip.lostPumpByDefensePercent;
            this.reakcionTimeMeanwhileDefense = aip.reakcionTimeMeanwhileDefense;

            this.enableAIActions = aip.enableAIActions;
            this.enableSkillUse = aip.enableSkillUse;
            this.enableDefense = aip.enableDefense;

            this.setManualAISkills = aip.setManualAISkills;

            this.numberOfSkills = aip.numberOfSkills;
            this.tierMax = aip.tierMax;

            this.enableArcadeMode = aip.enableArcadeMode;
            this.arcadeDistance = aip.arcadeDistance;
            this.arcadeDifficulity = aip.arcadeDifficulity;
            this.arcadeMinimumSpeedForce = aip.arcadeMinimumSpeedForce;
            this.timeToWait = aip.timeToWait;
        }

        /// <summary>
        /// Builds the SnailAttribute out of the instance datafields.
        /// </summary>
        /// <returns>The SnailAttribute object that was built from the properties</returns>
        /// <param name="attr">An instance of SnailAttribute to modify</param>

        public SnailAttribute buildAttributes(SnailAttribute attr)
        {
            // Collects skill text for the debug log; the same string is reused later for the final
            // skill levels.
            string skillz = string.Empty;
            // A naplófunkcióhoz
            if (AssemblyCSharp.Debug._DEBUG.logAIAttributeBuilding)
            {
                Console.writeToConsole("Generating AI player attributes from the following data:");
                Console.writeToConsole("Total attribute points: " + attributePoints);
                Console.writeToConsole("Attribute distribution: Strength - " + this.attributeDistribution[(int)AttributeNumbers.Strength].ToString() +
                                                        "; Dexterity - " + this.attributeDistribution[(int)AttributeNumbers.Dexterity].ToString() +
                                                        "; Speed - " + this.attributeDistribution[(int)AttributeNumbers.Speed].ToString());

                Console.writeToConsole("Total skill points: " + skillPoints);
                skillz = "Skill distribution: ";

                // Assumes skillDistribution has at least as many entries as skillList, since both
                // are indexed by i.
                for (int i = 0; i < this.skillList.Length; i++)
                {
                    skillz += String.Format("skill_{0} - {1}; ", (this.skillList[i]).ToString(), (this.skillDistribution[i]).ToString());
                }

                Console.writeToConsole(skillz);
            }

            // Takes a truncated percentage of the total. With 60 attribute points and a 40 percent
            // strength share, 60 * 40 / 100f = 24.
            int strength = (int)(attributePoints * attributeDistribution[(int)AttributeNumbers.Strength] / 100.0f);


            // Capping happens before the subtraction below, so points cut from strength or
            // dexterity flow into the speed remainder, which has its own cap of 30.
            if (strength > 30)
                strength = 30;

            int dexterity = (int)(attributePoints * attributeDistribution[(int)AttributeNumbers.Dexterity] / 100.0f);

            if (dexterity > 30)
                dexterity = 30;

            // Speed receives everything left. Continuing the example with a 30 percent dexterity
            // share (18 points), speed gets 60 - 24 - 18 = 18.
            attributePoints -= strength;
            attributePoints -= dexterity;

            int speed = attributePoints;

            if (speed > 30)
                speed = 30;

            attr.Strength = AttrLevel_Strength.GetAttributeParams(strength);
            attr.Dexterity = AttrLevel_Dexterity.GetAttributeParams(dexterity);
            attr.Speed = AttrLevel_Speed.GetAttributeParams(speed);

            //A log txt-nek segítünk
            if (AssemblyCSharp.Debug._DEBUG.logAIAttributeBuilding)
            {
                // Restarts the log text so it lists the final skill levels instead of the
                // percentages logged above.
                skillz = "Skills: ";
            }

            if (setManualAISkills)
            {
                for (int i = 0; i < skillList.Length; i++)
                {
                    // The product is an int, so the division truncates. 50 skill points at 30
                    // percent give 1500 / 100 = 15; 50 points at 1 percent give 0, which the lower
                    // clamp raises to 1.
                    int skillLevel = (int)(skillPoints * skillDistribution[i]) / 100;

                    if (skillLevel > 30)
                        skillLevel = 30;

                    if (skillLevel < 1)
                        skillLevel = 1;

                    // Decode builds the skill for that level, and Level is then set again
                    // explicitly before the skill is stored under its code from skillList.
                    SkillBase skillToAttribute = SkillCode.Decode(skillList[i], skillLevel);

                    skillToAttribute.Level = skillLevel;
                    attr.AddSkill(skillList[i], skillToAttribute);

                    if (AssemblyCSharp.Debug._DEBUG.logAIAttributeBuilding)
                    {
                        skillz += String.Format("skill_{0} - {1}; ", (this.skillList[i]).ToString(), skillLevel.ToString());
                    }
                }
            }

            // Skilltree 

            if (!setManualAISkills)
            {
                // In tree mode the skill's own SkillCode is the key, and createSkillTree returns
                // three skills.
                foreach (SkillBase sb in createSkillTree())
                {
                    attr.AddSkill(sb.SkillCode, sb);
                }
            }


            if (AssemblyCSharp.Debug._DEBUG.logAIAttributeBuilding)
            {
                Console.writeToConsole("Generated attributes:");
                Console.writeToConsole("Strength: " + (strength.ToString()) + "; Dexterity: " + (dexterity.ToString()) + "; Speed: " + (speed.ToString()));
            }
            // The same instance passed in is modified and returned.
            return attr;
        }

        /// <summary>
        /// Builds the AI object from the instance fields.
        /// </summary>
        /// <returns>The ai.</returns>
        public SnailAI buildAI()
        {
            // Every call returns a new SnailAI holding the behaviour settings only. Attributes and
            // skills are not part of it; they come from buildAttributes.
            var ai = new SnailAI();
            ai.MyMentality = this.mentality;
            ai.SkillusePreference = skillUsePreference;
            ai.SelectTargetPreference = targetSelectPreference;
            ai.PumpingMin = this.pumpingMin;
            ai.PumpingMax = this.pumpingMax;
            ai.LostPumpByDefensePercent = this.lostPumpByDefensePercent;
            ai.ReakcionTimeMin = this.reakcionTimeMin;
            ai.ReakcionTimeMax = this.reakcionTimeMax;
            ai.ReakcionTimeMeanwhileDefense = this.reakcionTimeMeanwhileDefense;
            ai.ActAll = this.enableAIActions;
            ai.ActOffense = this.enableSkillUse;
            ai.ActDefense = this.enableDefense;
            ai.ActArcadeMode = this.enableArcadeMode;
            ai.ArcadeDistance = this.arcadeDistance;
            ai.ArcadeDifficulity = this.arcadeDifficulity;
            ai.ArcadeMinimumSpeedForce = arcadeMinimumSpeedForce;
            ai.TimeToWait = timeToWait;
            return ai;
        }

        /// <summary>
        /// Egy skill tree-t készít a szétosztható skill pontokból, és abból hármat kiválaszt.
        /// </summary>
        /// <returns>The skill tree.</returns>
        private List<SkillBase> createSkillTree()
        {
            if (skilltree)
            {
                Log.logToFile("AIBuilder", "SkillTree készítésének kezdete");
            }
            // outSkillList holds the growing tree, and choosedSkills receives the three picked
            // from it at the end.
            List<SkillBase> outSkillList = new List<SkillBase>();
            List<SkillBase> choosedSkills = new List<SkillBase>();
            // Local copy of the budget. Each level gained and each new skill added costs one
            // point.
            int p = this.skillPoints;

            if (skilltree)
            {
                Log.logToFile("AIBuilder", "Szét osztható pontjaim száma: " + p);
            }
            // Ends as the highest tier among all skill codes, which bounds how far the tree can
            // grow.
            int biggest = 0;

            // Kigyüjtüm a 0as tier elemeit.
            foreach (Int32 i in SkillCode.allSkillCode)
            {
                if (SkillCode.GetSkillParams(i, 1).Tier == 0)
                {
                    // Tier-0 skills enter at level 1 without spending points.
                    outSkillList.Add(SkillCode.Decode(i, 1));
                }

                // Egyúttal ezzel megkeresem a max tiert.
                if (SkillCode.GetSkillParams(i, 1).Tier > biggest)
                {
                    biggest = SkillCode.GetSkillParams(i, 1).Tier;
                }

            }

            if (skilltree)
            {
                Log.logToFile("AIBuilder", "Tier 0as skillek:");

                foreach (SkillBase sb in outSkillList)
                {
                    Log.logToFile("AIBuilder", sb.ToString());
                }

                Log.logToFile("AIBuilder", "Algoritmus kezdete");
            }
            // Ezek után addig fut a szájt obvok, vagyis pontok kiosztására, amig van szétosztható pontod.
            int maxCycle = 150;
            // Stops when the points run out or after 150 cycles. A cycle that neither levels nor
            // adds a skill still uses one of the 150, so the loop ends even when no tier is left
            // to open.
            while (p > 0 && maxCycle > 0)
            {
                maxCycle--;
                bool skillLevelUpFlag = false;
                // Először megkeresem a legnagyobb tiert a már meglévő skilljeimből.

                int myBiggestTier = 0;
                // Levels the first skill in list order that is below its maximum, one level per
                // cycle, so earlier skills fill up completely before later ones. The tier scan
                // therefore covers every skill only when none could be levelled.
                foreach (SkillBase sb in outSkillList)
                {
                    if (outSkillList.Count > 0 && sb.Level < SkillCode.GetSkillParams(sb.SkillCode, 1).MaximumLevel)
                    {
                        sb.Level++;
                        p--;
                        skillLevelUpFlag = true;
                        if (skilltree)
                        {
                            Log.logToFile("AIBuilder", "Létező skill pontjainak novelese");
                            Log.logToFile("AIBuilder", "Skill: " + sb.ToString());
                            Log.logToFile("AIBuilder", "Szintje: " + sb.Level);
                        }
                        break;
                    }

                    if (SkillCode.GetSkillParams(sb.SkillCode, 1).Tier > myBiggestTier)
                    {
                        myBiggestTier = SkillCode.GetSkillParams(sb.SkillCode, 1).Tier;
                    }



                }

                if (skillLevelUpFlag == true)
                {
                    continue;
                }
                else
                {
                    if (skilltree)
                    {
                        Log.logToFile("AIBuilder", "myBiggestTier: " + myBiggestTier);
                    }
                    // Reached only when every skill is at its maximum; a random level-1 skill from
                    // the next tier is added for one point. Example: tier-0 skills A and B with
                    // maximum level 2 and 4 points. A goes to 2, B goes to 2, a random tier-1
                    // skill joins, and it reaches level 2 if its maximum allows, leaving 0 points.
                    if ((myBiggestTier + 1) <= biggest)
                    {
                        List<int> tempList = new List<int>();
                        foreach (Int32 i in SkillCode.getSkillsInTier((myBiggestTier + 1)))
                        {
                            tempList.Add(i);
                        }

                        // An empty tier adds nothing, but the cycle has already been counted, so
                        // the loop still ends.
                        if (tempList.Count == 0)
                        {
                            continue;
                        }

                        // The int overload of Range excludes its upper bound, so every index of
                        // tempList can be drawn.
                        outSkillList.Add(SkillCode.Decode(tempList[UnityEngine.Random.Range(0, tempList.Count)], 1));
                        p--;
                    }
                }




            }

            if (skilltree)
            {
                Log.logToFile("AIBuilder", "Algoritmus vége");
                Log.logToFile("AIBuilder", "A kész skill tree");
                foreach (SkillBase sb in outSkillList)
                {
                    Log.logToFile("AIBuilder", "Skill neve: " + sb.ToString());
                    Log.logToFile("AIBuilder", "Skill szintje: " + sb.Level);
                }
                Log.logToFile("AIBuilder", "SkillTree készítésének vége");
            }
            // Draws without replacement, so the three skills are distinct entries. This needs at
            // least three entries in outSkillList; once the list is empty, the indexer throws.
            while (choosedSkills.Count < 3)
            {
                SkillBase skillbase = outSkillList[UnityEngine.Random.Range(0, outSkillList.Count)];
                outSkillList.Remove(skillbase);
                choosedSkills.Add(skillbase);
                if (skilltree)
                {
                    Log.logToFile("AIBuilder", "A kiválasztott skill: " + skillbase.ToString());
                }
                
            }
           
            if (skilltree)
            {
                Log.logToFile("AIBuilder", "A kiválasztott skillek");
                foreach (SkillBase sb in choosedSkills)
                {
                    Log.logToFile("AIBuilder", "Skill neve: " + sb.ToString());
                    Log.logToFile("AIBuilder", "Skill szintje: " + sb.Level);
                }
                Log.logToFile("AIBuilder", "A kiválasztott skillek vége");
            }

            return choosedSkills;
        }
        
        /// <summary>
        /// Starts from an empty list, and each cycle either levels a random skill or opens a skill
        /// one tier above the current highest, up to numberOfSkills skills. It returns the whole
        /// list rather than three picks.
        /// </summary>
        private List<SkillBase> createSkillTreeOld()
        {
            if (skilltree)
            {
                Log.logToFile("AIBuilder", "SkillTree készítésének kezdete");
            }
            List<SkillBase> outSkillList = new List<SkillBase>();
            int p = this.skillPoints;

            if (skilltree)
            {
                Log.logToFile("AIBuilder", "Szét osztható pontjaim száma: " + p);
            }

            // Keresek egyet, ami biztos legnagyobb, hátha hamarabb nem fogom megkapni.
            foreach (Int32 i in SkillCode.allSkillCode)
            {
                // Raises the tierMax field itself, so the value from AIProperties is kept only if
                // it is already higher than every skill's tier.
                if (SkillCode.GetSkillParams(i, 1).Tier > tierMax)
                {
                    tierMax = SkillCode.GetSkillParams(i, 1).Tier;
                }
            }

            // Ezek után addig fut a szájt obvok, vagyis pontok kiosztására, amig van nem max levelû skill, és van szétosztható pontod.
            int maxCycle = 50;

            if (skilltree)
            {
                Log.logToFile("AIBuilder", "Tier max: " + tierMax);
                Log.logToFile("AIBuilder", "Algoritmus kezdete");
            }
            // maxCycle is decremented only in the add branch. The loop therefore ends when the
            // points run out or after 50 add attempts; levelling cycles do not count.
            while (p > 0 && maxCycle > 0)
            {
                // Range(0, 10) yields 0 to 9, so each branch has an even chance.
                if (UnityEngine.Random.Range(0, 10) < 5)
                {
                    // On an empty list the index is 0, but the Count check below is evaluated
                    // first, so the list is never indexed.
                    int elemIndex = UnityEngine.Random.Range(0, outSkillList.Count);

                    if (outSkillList.Count > 0 && outSkillList[elemIndex].Level < SkillCode.GetSkillParams(outSkillList[elemIndex].SkillCode, 1).MaximumLevel)
                    {
                        outSkillList[elemIndex].Level++;
                        p--;
                    }

                }
                else
                { // Csinálok egy újat.
                    // The list starts empty, so myBiggestTier begins at 0 and the first skill
                    // added comes from tier 1.
                    int myBiggestTier = 0;
                    foreach (SkillBase sb in outSkillList)
                    {

                        if (SkillCode.GetSkillParams(sb.SkillCode, 1).Tier > myBiggestTier)
                        {
                            myBiggestTier = SkillCode.GetSkillParams(sb.SkillCode, 1).Tier;
                        }
                    }

                    // A new skill is added only below tierMax and below numberOfSkills. Failing
                    // either check still uses up one add attempt.
                    if (myBiggestTier < tierMax && outSkillList.Count < numberOfSkills)
                    {

                        if (skilltree)
                        {
                            Log.logToFile("AIBuilder", "myBiggestTier: " + myBiggestTier);
                            Log.logToFile("AIBuilder", "tierMax: " + tierMax);
                        }
                        List<int> tempList = new List<int>();
                        foreach (Int32 i in SkillCode.allSkillCode)
                        {

                            if (SkillCode.GetSkillParams(i, 1).Tier == myBiggestTier + 1)
                            {

                                tempList.Add(i);
                            }
                        }

                        if (tempList.Count == 0)
                        {
                            continue;
                        }

                        outSkillList.Add(SkillCode.Decode(tempList[UnityEngine.Random.Range(0, tempList.Count)], 1));
                        p--;
                    }

                    maxCycle--;

                }

            }


            if (skilltree)
            {
                Log.logToFile("AIBuilder", "Algoritmus vége");
                Log.logToFile("AIBuilder", "A kész skill tree");
                foreach (SkillBase sb in outSkillList)
                {
                    Log.logToFile("AIBuilder", "Skill neve: " + sb.ToString());
                    Log.logToFile("AIBuilder", "Skill szintje: " + sb.Level);
                }
                Log.logToFile("AIBuilder", "SkillTree készítésének vége");
            }
            return outSkillList;
        }
    }
}
