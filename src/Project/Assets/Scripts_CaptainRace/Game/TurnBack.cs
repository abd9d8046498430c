/*
 * Reverses a target player's movement for a number of pushes. Start stores the player, flips the
 * sign of SlowDown and toggles FaceForward. Pushes and defence calls each count down, and Expire
 * flips both back only once. Time updates also shrink durationOnField and keep the player's
 * position from going below zero.
 */
using System;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// TurnBack, skill definition for interface ISkillBase.
    /// Can turn back a players movement. The change will last the given count of pushes, default is 5.
    /// </summary>
    public class TurnBack : SkillBase
    {
        /// <summary>
        /// Null until start; in that case Expire skips the undo, so nothing is flipped back that
        /// was never flipped.
        /// </summary>
        private Player player;

        //_______________________
        // Overriden properties.
        //-----------------------

        public TurnBack()
        {
            Type = SkillType.OFFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.PUSH_BASED;
            originalDurationPush = 5;
            CanCastSelf = false;
            CanBroadcast = false;
            CanCastOther = true;
        }

        /// <summary>
        /// Implements interface method.
        /// </summary>
        /// <returns>A copy of this object</returns>
        public override SkillBase createCopy()
        {
            return new TurnBack()
                   {
                       Type = type,
                       Style = style,
                       DurationType = DurationType,
                       CanCastSelf = canCastSelf,
                       CanCastOther = canCastOther,
                       CanBroadcast = canBroadcast,
                       DurationOnField = durationOnField,
                       Cooldown = cooldown,
                       GlobalCooldown = globalCooldown,
                       SkillCharge = skillCharge,
                       SkillCode = skillCode,
                       OriginalDurationPush = originalDurationPush,
                       Level = level,
                   };
        }

        /// <summary>
        /// called on OFC , if it is buff skill type.
        /// </summary>
        public override void ExecuteOnDefense(Player p)
        {
            durationPush--;
            // The expired check stops a second expiry once the count is already at or below zero.
            if (durationPush <= 0 && !expired)
            {
                Expire();
            }
        }

        /// <summary>
        /// Expires this skill effect.
        /// </summary>
        public override void Expire()
        {
            // Checking expired means the undo happens only on the first call; a second flip would
            // turn the player around again.
            if (!expired && player != null)
            {
                player.SlowDown *= -1;
                player.FaceForward = !player.FaceForward;
            }

            base.Expire();
        }

        //__________________
        // Protected methods
        //------------------
        protected override void ExecuteOnStartOverload(Player player)
        {
            // A null player leaves the skill without stored state, so a later Expire runs only the
            // base expire.
            if (player == null)
            {
                return;
            }

            this.player = player;

            base.ExecuteOnStartOverload(player);
            this.player.SlowDown *= -1;
            this.player.FaceForward = !this.player.FaceForward;
            // Reset here rather than in the constructor; the constructor sets only
            // originalDurationPush, which createCopy carries over.
            durationPush = originalDurationPush;
        }

        protected override void ExecuteOnPushOverload(Player player)
        {
            durationPush--;
            if (durationPush <= 0 && !expired)
            {
                Expire();
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);

            durationOnField -= dt;
            // While reversed, the player can move backward past the start, so the position is held
            // at 0.
            if (player.Position < 0)
            {
                player.Position = 0;
            }
        }

        /// <summary>
        /// A skill with code 21 ends this effect at once, which undoes the reversal, and
        /// View.forceExpire() is called after it.
        /// </summary>
        protected override void FightOverload(SkillBase otherSkill)
        {
            // Boss skill
            if (otherSkill.SkillCode == 21)
            {
                Expire();
                View.forceExpire();
            }
        }
    }
}
