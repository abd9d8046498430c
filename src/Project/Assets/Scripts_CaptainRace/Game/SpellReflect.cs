/*
 * Guards the caster against incoming skills while a push counter lasts. At start it resets the
 * counter and remembers the owner, and each push lowers the counter. When another skill meets it
 * in FightOverload, a Lasso is canceled, a plain debuff is expired and sent back through the
 * owner's FireReflect, and the revenge styles just end the guard. Each of these handled cases
 * expires the guard after a single exchange.
 */
using System;
using AssemblyCSharp.Debug;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// SpellReflect skill.  
    /// Cooldown: 8s, 
    /// DurationType: PUSH_BASED, Duration: 50
    ///
    /// Cancels the next debuff skill used on the player and reflects it back to its caster
    /// while the duration is valid.
    /// </summary>
    public class SpellReflect : SkillBase
    {
        private SkillBase debuffToApply;
        /// <summary>
        /// Set in ExecuteOnStartOverload and used by FightOverload to fire the reflect, so start
        /// has to run before any fight.
        /// </summary>
        private Player player;
        private Map map;

        //___________
        // Methods
        //-----------

        public SpellReflect()
        {
            // Ovveridables
            type = SkillType.DEFENSE;
            style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.PUSH_BASED;
            originalDurationPush = 50;
            cooldown = 8f;


            // UnOverridables
            canCastSelf = true;
            canCastOther = false;
            canBroadcast = false;


        }

        public SkillBase DebuffToApply
        {
            set { debuffToApply = value; }
        }

        //___________________________
        // ISkillBase methods
        //---------------------------

        /// <summary>
        /// Copies itself.
        /// </summary>
        /// <returns>The new copied object.</returns>
        public override SkillBase createCopy()
        {
            return new SpellReflect
                   {
                       DebuffToApply = debuffToApply,
                       Type = type,
                       Style = style,
                       DurationType = DurationType,
                       CanCastSelf = canCastSelf,
                       CanBroadcast = canBroadcast,
                       CanCastOther = CanCastOther,

                       DurationOnField = durationOnField,
                       Cooldown = cooldown,
                       GlobalCooldown = globalCooldown,
                       DurationPush = durationPush,
                       SkillCharge = skillCharge,
                       OriginalDurationPush = originalDurationPush,
                       SkillCode = skillCode,
                       Level = level
                   };
        }


        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);

            // Restarts the counter from originalDurationPush, which is 50 by default.
            durationPush = originalDurationPush;
            map = player.Map;
            this.player = player;
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            base.ExecuteOnPushOverload(p);
            durationPush--;

            // The test is strictly below zero: starting at 50, the counter reaches -1 and the
            // skill expires on the 51st push.
            if (durationPush < 0)
            {
                Expire();
            }
        }

        /// <summary>
        /// The Lasso check comes first, so code 38 is canceled whatever its type or style; the
        /// SECONDREVENGE check comes before the debuff branch, so a debuff with that style ends the
        /// guard without being reflected.
        /// </summary>
        protected override void FightOverload(SkillBase otherSkill)
        {
            /* Handle Special cases */
            // Lasso
            if (otherSkill.SkillCode == 38)
            {
                ((Lasso)otherSkill).IsCanceled = true;

                Expire();
                return;
            }
            
            /* Handle other situations */

            if (otherSkill.Style == SkillStyle.SECONDREVENGE)
            {
                Expire();
            }
            else if (otherSkill.Type == SkillType.DEBUFF && otherSkill.Style != SkillStyle.REVENGE)
            {
                // Code, caster and level are read before the incoming skill is expired, then
                // passed to FireReflect.
                int skillCode = otherSkill.SkillCode;
                int castingPlayerId = otherSkill.CastingPlayerId;
                int level = otherSkill.Level;

                otherSkill.Expire();

                player.FireReflect(skillCode, castingPlayerId, level);

                Expire();
            }
            else if (otherSkill.Style == SkillStyle.REVENGE)
            {
                Expire();
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
        }

        public override void Expire()
        {
            base.Expire();
        }
    }
}
