/*
 * Disables a target player for a number of pushes: at start their current speed is marked invalid,
 * pumping is ignored, and they can use neither buffs nor debuffs. Pushes and defence calls both
 * lower one counter by DecreaseSkillPush. When it reaches zero or less, Expire clears all four
 * restrictions and sets the player's speed to 0.
 */
using System;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Stun ISkillBase definition for skill.
    /// </summary>
    public class Stun : SkillBase
    {

        private Player myPlayer;
        /// <summary>
        /// Step subtracted from the push counter on each push or defence.
        /// </summary>
        private int decreaseSkillPush = 1;

        //_______________________
        // Overriden properties.
        //-----------------------
        public int DecreaseSkillPush
        {
            get
            {
                return decreaseSkillPush;
            }

            set
            {
                decreaseSkillPush = value;
            }
        }

        //
        // Methods for ISkillBase
        //_______________________

        public Stun()
        {
            // Can be overwritten
            type = SkillType.OFFENSE;
            DurationType = SkillDurationType.PUSH_BASED;

            // Can not be overwritten:
            canBroadcast = false;
            canCastSelf = false;
            canCastOther = true;

            cooldown = 3.0f;
            globalCooldown = 2.0f;
            level = 1;
            durationOnField = 20;
            // Starting at 5 with a step of 1, the fifth push or defence ends the stun; a step of 3
            // ends it on the second call (5, 2, -1).
            durationPush = 5;
            durationTime = 0;
            life = 1;
            instant = false;
            passive = false;
            decreaseSkillPush = 1;
        }


        /// <summary>
        /// Clones itself.
        /// </summary>
        /// <returns>The new clone.</returns>
        public override SkillBase createCopy()
        {
            // Counters such as durationPush are copied at their current value, but myPlayer is not
            // copied, so the copy restores nothing until it starts itself.
            return new Stun()
                   {
                       CanBroadcast = canBroadcast,
                       CanCastOther = canCastOther,
                       CanCastSelf = canCastSelf,
                       CastingPlayerId = castingPlayerId,
                       DurationOnField = durationOnField,
                       DurationPush = durationPush,
                       DurationTime = durationTime,
                       Cooldown = cooldown,
                       GlobalCooldown = globalCooldown,
                       Type = type,
                       style = style,
                       SkillCode = skillCode,
                       Passive = passive,
                       Level = level,
                       Life = life,
                       Instant = instant,
                       SkillCharge = skillCharge,
                       DurationType = DurationType,
                       DecreaseSkillPush = decreaseSkillPush,
                   };
        }

        /// <summary>
        /// Handling sequence on defense
        /// called on OFC , if it is buff type.
        /// </summary>
        public override void ExecuteOnDefense(Player p)
        {
            // Defence calls use the same counter as pushes, so two pushes and three defences also
            // end the stun.
            durationPush -= decreaseSkillPush;
            if (durationPush <= 0)
            {
                Expire();
            }
        }

        /// <summary>
        /// Expires this skill effect.
        /// </summary>
        public override void Expire()
        {
            // Null when the stun never started, leaving only the base expire.
            if (myPlayer != null)
            {
                myPlayer.IsCurrentSpeedValid = true;
                myPlayer.CantUseBuff = false;
                myPlayer.CantUseDebuff = false;
                myPlayer.IgnorePumping = false;
                // The player resumes from a standstill.
                myPlayer.CurrentSpeed = 0;

            }

            base.Expire();
        }

        
        //_________________________
        // Overriden Skill methods
        //-------------------------

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);

            // Kept so Expire can lift the restrictions from the player they were put on.
            myPlayer = player;
            player.IsCurrentSpeedValid = false;
            player.CantUseBuff = true;
            player.CantUseDebuff = true;
            player.IgnorePumping = true;
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            durationPush -= decreaseSkillPush;
            if (durationPush <= 0)
            {
                Expire();
            }
        }


        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
        }
    }
}
