/*
 * A self-cast defensive skill that lets the player take traps lying just ahead. On start and on
 * every time step, checkSkillsOnField scans the Map field at the player's Id. It collects
 * SkillPosition entries within ghostDistance in the direction of travel, adds each one's skill to
 * the player, and removes it from the field. Each taken trap counts trapMeasure down, and the
 * skill expires at 0. Pushes separately count durationPush down by 1 and also expire the skill at
 * 0. During each scan ImmuneToDebuffs is forced true and then restored to its earlier value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static AssemblyCSharp.Debug.LogInterface;

namespace AssemblyCSharp.Game
{
    public class Ghost : SkillBase
    {
        private new Player myPlayer;
        /// <summary>
        /// How many traps may still be taken. Reaching 0 ends the skill.
        /// </summary>
        private int trapMeasure;
        /// <summary>
        /// The strict look-ahead range. A trap exactly ghostDistance away is not taken.
        /// </summary>
        private float ghostDistance;
        private Map myMap;
        private List<SkillPosition> removingSkills;

        public Ghost()
        {
            Type = SkillType.DEFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.PUSH_BASED;
            Instant = false;
            this.durationTime = 3;
            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;
        }

        public int TrapMeasure
        {
            get
            {
                return trapMeasure;
            }

            set
            {
                trapMeasure = value;
            }
        }

        public float GhostDistance
        {
            get
            {
                return ghostDistance;
            }

            set
            {
                ghostDistance = value;
            }
        }

        public override SkillBase createCopy()
        {
            // durationTime and the runtime references (player, map, list) are not copied. The copy
            // gets them only when it starts.
            return new Ghost
            {
                DurationOnField = this.durationOnField,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                DurationPush = this.durationPush,
                Type = this.type,
                Style = this.style,
                DurationType = this.DurationType,
                CanCastSelf = this.canCastSelf,
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.CanCastOther,
                SkillCharge = this.skillCharge,
                Instant = this.instant,
                SkillCode = this.skillCode,
                TrapMeasure = this.trapMeasure,
                GhostDistance = this.ghostDistance
            };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            myPlayer = player;
            myMap = Map.getGlobalReference();
            // Start must run before any time step or Expire. Both use myPlayer, myMap or
            // removingSkills, which are only assigned here.
            removingSkills = new List<SkillPosition>();
            checkSkillsOnField();
            base.ExecuteOnStartOverload(player);
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            // The scan runs on every step, with no countdown of its own. Time alone never ends the
            // skill.
            checkSkillsOnField();
        }

        public override void Expire()
        {
            removingSkills.Clear();
            base.Expire();
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            // Each push spends exactly one charge.
            durationPush--;
            if (durationPush <= 0)
            {
                Expire();
            }
        }


        private void checkSkillsOnField()
        {

            bool wasImmune = myPlayer.ImmuneToDebuffs; // Rocket, StoneSkin or HolySacrifice may hold immunity already
            // Stays true only for the scan and the transfers below. The previous value is put back
            // at the end.
            myPlayer.ImmuneToDebuffs = true;
            // Positive speed looks toward larger positions. Zero or negative speed looks toward
            // smaller ones.
            if (myPlayer.CurrentSpeed > 0)
            {
                foreach (SkillPosition s in myMap.GetField(myPlayer.Id).Skills)
                {
                    // Example: player at 50, ghostDistance 10, moving forward. A trap at 55 is
                    // taken, but ones at 45 and 60 are not.
                    if (Math.Abs(myPlayer.Position - s.position) < ghostDistance && myPlayer.Position < s.position)
                    {
                        removingSkills.Add(s);
                    }
                }
            }
            else
            {
                foreach (SkillPosition s in myMap.GetField(myPlayer.Id).Skills)
                {
                    if (Math.Abs(myPlayer.Position - s.position) < ghostDistance && myPlayer.Position > s.position)
                    {
                        removingSkills.Add(s);
                    }
                }
            }

            // Transfers happen in a second loop over removingSkills rather than inside the scan
            // over Skills. This way the field's collection is not changed while it is being
            // enumerated.
            foreach (SkillPosition s in removingSkills)
            {
                trapMeasure--;
                myPlayer.AddSkill(s.skill);
                myMap.GetField(myPlayer.Id).Skills.Remove(s);
                // break must follow Expire. Expire clears removingSkills, and continuing this
                // foreach after that would fail. Any collected traps not yet reached stay on the
                // field.
                if (trapMeasure <= 0)
                {
                    Expire();
                    break;
                }
            }
            // Emptied after every scan so traps are never transferred twice.
            removingSkills.Clear();            
            myPlayer.ImmuneToDebuffs = wasImmune;
        }
    }
}
