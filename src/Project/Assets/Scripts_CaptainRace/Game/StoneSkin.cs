/*
 * Protects the caster for a fixed number of pushes. Start grants debuff immunity, resets the push
 * counter and keeps the player for Expire. Each push sets immunity again, removes part of the
 * pushed player's push force and counts down, and expiry lifts the immunity.
 */
using System;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// StoneSkin, skill definition for interface ISkillBase.
    /// This skill decreases the push by a percentage and makes the player unaffected by opponent's debuffs.
    /// Stats:
    ///     DTP(3 times)
    /// </summary>
    public class StoneSkin : SkillBase
    {
        /// <summary>
        /// Set at start; Expire reads it, so Expire relies on ExecuteOnStartOverload having run
        /// first.
        /// </summary>
        private Player p;

        /// <summary>
        /// A factor of 1 removes the whole base-plus-pumped force: with base 10 and pumped 5,
        /// TotalPushForce drops by 15.
        /// </summary>
        private float decreasePushPercent = 1f;

        //_______________________
        // Overriden properties.
        //-----------------------

        public StoneSkin()
        {
            Type = SkillType.DEFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.PUSH_BASED;
            originalDurationPush = 3;
            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;
        }

        /// <summary>
        /// Implements interface method.
        /// </summary>
        /// <returns>A copy of this object</returns>
        public override SkillBase createCopy()
        {
            return new StoneSkin()
                   {
                       Type = type,
                       Style = style,
                       DurationType = DurationType,
                       CanCastSelf = canCastSelf,
                       CanCastOther = canCastOther,
                       CanBroadcast = canBroadcast,
                       Cooldown = cooldown,
                       GlobalCooldown = globalCooldown,
                       DurationOnField = durationOnField,
                       SkillCharge = skillCharge,
                       SkillCode = skillCode,
                       OriginalDurationPush = originalDurationPush
                   };
        }

        //__________________
        // Overriden methods
        //------------------
        
        public override void Expire()
        {
            base.Expire();
            p.ImmuneToDebuffs = false;
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            player.ImmuneToDebuffs = true;
            durationPush = originalDurationPush;
            p = player;
        }

        /// <summary>
        /// The parameter p hides the field p, so this method acts on the player passed in.
        /// </summary>
        protected override void ExecuteOnPushOverload(Player p)
        {
            p.ImmuneToDebuffs = true;
            durationPush--;

            p.TotalPushForce -= (p.BasePushForce + p.PumpedPushForce) * decreasePushPercent;
            // Equality test: starting from 3, the skill expires on the third push.
            if (durationPush == 0)
            {
                this.Expire();
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
        }
    }
}
