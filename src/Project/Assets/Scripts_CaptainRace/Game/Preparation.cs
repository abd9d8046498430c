/*
 * Resets the owner's skill cooldowns as a self-cast defence skill. At start it clears every
 * cooldown through player.SkillStates and then puts only its own skill code back on cooldown. The
 * next time update runs the base update and expires the skill, so the whole effect is the cooldown
 * reset done at start.
 */
using System;
using AssemblyCSharp.Debug;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Preparation skill.
    /// Clears the cooldowns of the player's skills and puts only this skill on cooldown.
    /// </summary>
    public class Preparation : SkillBase
    {
        /// <summary>
        /// Kept above zero by the Duration setter; in this class it is logged at start and carried
        /// over by createCopy.
        /// </summary>
        private float duration = 0.5f;

        //_________
        // Methods
        //---------

        public Preparation()
        {
            Type = SkillType.DEFENSE;

            DurationType = SkillDurationType.TIME_BASED;
            Instant = false;

            durationTime = 0.5f;
            originalDurationTime = 0.5f;
            duration = 0.5f;
            
            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;

            cooldown = 3f;
            globalCooldown = 0f;
            level = 1;
            durationOnField = 20;
            durationPush = 5;
            durationTime = 0;
            life = 1;
            instant = true;
            passive = false;
        }
        
        
        //_____________________________________
        // Getters and Setters
        //-------------------------------------
        
        
        public float Duration
        {
            get { return duration; }
            set
            {
                // Zero or negative values are logged as errors and ignored, so the previous
                // duration stays: setting -1 after 0.5 leaves 0.5.
                if (value <= 0)
                {
                    LogInterface.Console.writeToConsole("Preparation's duration cant be negative or 0!", Severity.ERROR);
                    return;
                }

                duration = value;
            }
        }

        
        //_____________________________
        // Overriden interface methods
        //-----------------------------

        /// <summary>
        /// Copies itself.
        /// </summary>
        /// <returns>The new copied object.</returns>
        public override SkillBase createCopy()
        {
            // The copy goes through the public setters, so Duration passes the same positive
            // check; fields not listed here take the constructor defaults in the new instance.
            return new Preparation
                {
                    Duration = duration,
                    DurationOnField = durationOnField,
                    Cooldown = cooldown,
                    GlobalCooldown = globalCooldown,
                    DurationTime = durationTime,
                    OriginalDurationTime = originalDurationTime,
                    DurationType = DurationType,
                    SkillCharge = skillCharge,
                    Type = type,
                    Style = style,
                    CanCastSelf = canCastSelf,
                    CanBroadcast = canBroadcast,
                    CanCastOther = CanCastOther,
                    Instant = instant,
                    SkillCode = skillCode,
                };
        }

        /// <summary>
        /// Applies the effect.
        /// </summary>
        /// <param name="player">Skill owner.</param>
        protected override void ExecuteOnStartOverload(Player player)
        {
            LogInterface.Console.writeToConsole("Preparation.ExecuteOnStartOverload called. Duration: " + duration);

            // Order matters: clearing first and then setting this skill's cooldown leaves it as
            // the only skill cooling down; the other way round, the clear would also wipe its own
            // cooldown.
            player.SkillStates.clearCooldowns();
            player.SkillStates.setCooldown(SkillCode, Cooldown);
        }

        /// <summary>
        /// Expires the skill on the next update.
        /// </summary>
        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            // Expiring straight after the base update means the skill lives for a single time step
            // once updates begin.
            base.ExecuteTimeOverload(player, dt);

            Expire();
        }
    }
}
