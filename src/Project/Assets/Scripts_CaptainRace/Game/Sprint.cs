/*
 * Raises the caster's speed for a number of pushes that grows with the time since they last
 * sprinted. At start the elapsed time becomes a stack count, the push counter is multiplied by it
 * and the player's sprint timer is reset. Each time update while active adds IncreaseSpeed to the
 * speed attribute, and each push lowers the counter until the skill expires.
 */
using System;
using AssemblyCSharp.Debug;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Sprint ISkillBase definition for stacking speed boost increase.
    /// Stats:
    ///    CCCCD(3s) GCD(2s) Lvl(1) OFC(20s) DTP(3 pushes) DTT(1s) LIFE(1)
    ///
    /// Stacking logic:
    ///     The stack count is the time passed since the last sprint use divided by the stacking time,
    ///     at least one and not exceeding the maximum stacks.
    ///
    /// </summary>
    public class Sprint : SkillBase
    {
        private float increaseSpeed = 100f;
        private int stacks;
        /// <summary>
        /// With the default of 1, any elapsed time of zero or more gives exactly one stack.
        /// </summary>
        private int maximumStacks = 1;
        /// <summary>
        /// Seconds of elapsed time needed for each stack.
        /// </summary>
        private float stackingTime = 10f;

        //_____________________________
        // Getters and setters.
        //-----------------------------

        public float IncreaseSpeed
        {
            get
            {
                return increaseSpeed;
            }
            set
            {
                increaseSpeed = value;
            }
        }

        public int MaximumStacks
        {
            get
            {
                return maximumStacks;
            }

            set
            {
                maximumStacks = value;
            }
        }

        public float StackingTime
        {
            get
            {
                return stackingTime;
            }

            set
            {
                stackingTime = value;
            }
        }

        //
        // Methods for ISkillBase
        //_______________________

        public Sprint()
        {
            // Can be overwritten
            type = SkillType.DEFENSE;
            DurationType = SkillDurationType.PUSH_BASED;
         
            // Can not be overwritten:
            canBroadcast = false;
            canCastSelf = true;
            canCastOther = false;

            cooldown = 3.0f;
            globalCooldown = 2.0f;
            level = 1;
            durationOnField = 20;
            // Base push count; ExecuteOnStartOverload multiplies it by the stack count.
            durationPush = 3;
            durationTime = 1;
            life = 1;
            instant = false;
            passive = false;
        }

        /// <summary>
        /// Implements interface method.
        /// </summary>
        /// <returns>A copy of this object</returns>
        public override SkillBase createCopy()
        {
            // The current durationPush is copied, so a copy taken after start carries the already
            // multiplied or decremented count.
            return new Sprint() {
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
                    DurationType = DurationType,
                    SkillCharge = skillCharge,
                    IncreaseSpeed = increaseSpeed,
                    MaximumStacks = maximumStacks, 
                    StackingTime = stackingTime
            };
        }
        
        protected override void ExecuteOnPushOverload(Player p)
        {
            durationPush--;

            // Expires on the push that brings the counter to zero, the third push with one stack.
            if (durationPush <= 0)
            {
                Expire();
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            if (!expired)
            {
                // Added on each update before the base update runs, and only while the skill has
                // not expired.
                player.CurrentAttributes.Speed += increaseSpeed;
            }

            base.ExecuteTimeOverload(player,dt);
        }


        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            // Reads the time since the previous sprint before the timer is reset below; resetting
            // first would leave one stack every time.
            stacks = calculateStackCount(player.TimeSinceLastSprintUse);
            // With three pushes and two stacks, for example, the sprint lasts six pushes.
            durationPush *= stacks;

            player.TimeSinceLastSprintUse = 0;
        }

        private int calculateStackCount(float elapsedTime)
        {
            // Truncating division: with stackingTime 10, 25 s gives 2 and 9 s gives 0, which the
            // next step raises to 1; the result is then capped at maximumStacks.
            int stackCount = (int) (elapsedTime / stackingTime);

            if (stackCount == 0)
            {
                stackCount = 1;
            }

            return stackCount < maximumStacks ? stackCount : maximumStacks;
        }

    }
}
