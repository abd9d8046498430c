/*
 * Jumps the caster a fixed distance along the field after a short delay. Start marks the player's
 * current speed invalid and makes them ignore pumping. Time updates add up elapsed time, and once
 * onSnailAnimationDuration has passed, the player is moved Distance forward or backward according
 * to facing and clamped to the field. The flags are then restored and the skill expires. The move
 * happens in a single update, so the position does not change during the delay.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
using AssemblyCSharp.Debug;
using LogInterface = AssemblyCSharp.Debug.LogInterface;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Teleport skill.
    /// Moves player forward or backward according to their direction.
    /// </summary>
    public class Teleport : SkillBase
    {
        /// <summary>
        /// Starts at 0 in the constructor and is not copied by createCopy, so every copy waits the
        /// full delay from its first update.
        /// </summary>
        private float time;     // Time counter.
        private float duration = 0.5f;
        private float distance = 1f;
        /// <summary>
        /// Delay in seconds before the jump; with 0.1 s updates the move happens on the third
        /// update, when time reaches about 0.3.
        /// </summary>
        private float onSnailAnimationDuration = 0.25f;

        //_______________________
        // Overriden properties.
        //-----------------------



        public Teleport()
        {
            time = 0f;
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

            distance = 1f;
        }

        public float Distance
        {
            get { return distance; }
            set
            {
                // Non-positive distances are logged and ignored; the direction comes from
                // FaceForward, not from the sign of Distance.
                if (value <= 0)
                {
                    LogInterface.Console.writeToConsole("Teleport's distance cant be negative or 0!", Severity.ERROR);
                    return;
                }

                distance = value;
            }
        }
        public float Duration
        {
            get { return duration; }
            set
            {
                // Same rule as Distance: the old duration stays when a non-positive value is
                // given.
                if (value <= 0)
                {
                    LogInterface.Console.writeToConsole("Teleport's duration cant be negative or 0!", Severity.ERROR);
                    return;
                }

                duration = value;
            }
        }

        /// <summary>
        /// Copies itself.
        /// </summary>
        /// <returns>The new copied object.</returns>
        public override SkillBase createCopy()
        {
            // Copying goes through the checked setters, so Duration and Distance keep the source
            // values as long as those are positive.
            return new Teleport
                {
                    Duration = duration,
                    DurationOnField = durationOnField,
                    Cooldown = cooldown,
                    GlobalCooldown = globalCooldown,
                    DurationTime = durationTime,
                    OriginalDurationTime = originalDurationTime,
                    DurationType = DurationType,
                    Type = type,
                    Style = style,
                    CanCastSelf = canCastSelf,
                    CanBroadcast = canBroadcast,
                    CanCastOther = CanCastOther,
                    SkillCharge = skillCharge,
                    Instant = instant,
                    SkillCode = skillCode,
                    Distance = distance,
                };
        }

        /// <summary>
        /// Applies the effect.
        /// </summary>
        /// <param name="player">Skill owner.</param>
        protected override void ExecuteOnStartOverload(Player player)
        {            
            LogInterface.Console.writeToConsole("Teleport.ExecuteOnStartOverload called. Duration: " + duration);
            
            player.IsCurrentSpeedValid = false;
            player.IgnorePumping = true;
        }

        /// <summary>
        /// Moves the player once the animation time has passed, then expires the skill.
        /// </summary>
        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);

            time += dt;

            if (time >= onSnailAnimationDuration)
            {
                float nextPosition;

                if (player.FaceForward)
                {
                    nextPosition = player.Position + Distance;
                }
                else
                {
                    nextPosition = player.Position - Distance;
                }

                // Clamping keeps the result between 0 and FieldLength: position 9.5, distance 1
                // and field length 10 give 10, and position 0.4 moving backward gives 0.
                if (nextPosition > RaceController.getGlobalReference().FieldLength)
                {
                    nextPosition = RaceController.getGlobalReference().FieldLength;
                }

                if (nextPosition < 0)
                {
                    nextPosition = 0;
                }

                player.Position = nextPosition;
                // Restored only here, on the update that performs the jump.
                player.IsCurrentSpeedValid = true;
                player.IgnorePumping = false;

                Expire();
            }
        }
    }
}
