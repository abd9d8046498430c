/*
 * A timed offensive skill that knocks the target along its track. At start it records the target's
 * direction from the sign of CurrentSpeed, sets the speed to 0, and loads durationTime from
 * duration. Each time step then moves Position at negativeSpeed, which is distance / duration, in
 * the direction opposite to a positive start speed. It stops and expires once durationTime is used
 * up. The Distance and Duration setters both recompute negativeSpeed, so the speed stays tied to
 * the latest pair of values. With the defaults of 100 over 0.5, that is 200 per time unit.
 */
using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    public class Bomb : SkillBase
    {
        /// <summary>
        /// The total displacement over one full duration.
        /// </summary>
        private float distance = 100;

        private float duration = 0.5f;

        /// <summary>
        /// Derived as distance / duration. It is recomputed only inside the Distance and Duration
        /// setters.
        /// </summary>
        private float negativeSpeed;

        private bool forward = true;
        /// <summary>
        /// When true, start forces the target's CurrentSpeed to 0.
        /// </summary>
        private bool resetSnailSpeed = true;

        public Bomb()
        {
            Type = SkillType.OFFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.TIME_BASED;

            this.duration = 0.5f;
            this.durationTime = 0.5f;
            CanCastSelf = false;
            CanBroadcast = false;
            CanCastOther = true;
        }

        public float Distance
        {
            get
            {
                return this.distance;
            }

            set
            {
                this.distance = value;
                updateSpeed();
            }
        }

        public float Duration
        {
            get
            {
                return this.duration;
            }

            set
            {
                // Zero or negative values are rejected with a console error and the previous
                // duration is kept. This keeps updateSpeed from dividing by zero or by a negative.
                if (value <= 0)
                {
                    Console.writeToConsole("Bomb's duration cant be negative or 0!", Severity.ERROR, null);
                }
                else
                {
                    this.duration = value;
                    this.updateSpeed();
                }
                // originalDurationTime takes the passed value only while it is still 0 or below,
                // so the first assignment wins.
                if (this.originalDurationTime <= 0)
                {
                    this.originalDurationTime = value;
                }
            }
        }

        public override SkillBase createCopy()
        {
            // Distance is set before Duration. The Duration setter recomputes negativeSpeed last,
            // so the copy ends up with speed from both copied values.
            return new Bomb
            {
                Distance = this.Distance,
                Duration = this.Duration,
                DurationOnField = this.durationOnField,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                DurationType = this.DurationType,
                Type = this.type,
                Style = this.style,
                CanCastSelf = this.canCastSelf,
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.CanCastOther,
                Instant = this.instant,
                SkillCode = this.skillCode,
                Level = this.level,
                SkillCharge = this.skillCharge


            };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            Console.writeToConsole("Bomb.ExecuteOnStartOverload called. Duration: " + duration, Severity.NONE, null);

            // A positive speed means Position is pushed down. A speed of zero or below means it is
            // pushed up.
            if (player.CurrentSpeed > 0)
            {
                forward = false;
            }
            else
            {
                forward = true;
            }

            if(resetSnailSpeed)
                player.CurrentSpeed = 0;
            // Reloaded on every start so the knock always lasts the full duration, whatever value
            // was left over from before.
            durationTime = duration;
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);

            if (!expired) { 

            if (!forward)
            {
                // On the final step the movement is clamped to the remaining time, so the total
                // displacement equals distance. For example, at 200 per unit with 0.1 left and dt
                // of 0.25, the target moves 20, not 50.
                if (dt < durationTime)
                    player.Position -= negativeSpeed * dt;
                else
                    player.Position -= negativeSpeed * durationTime;
                    // Despite the indentation, this runs on every step of this branch, not only
                    // after the else line.
                    durationTime -= dt;

                    if (durationTime <= 0)
                    {
                        this.Expire();
                    }
            }

            else
            {
                if (dt < durationTime)
                    player.Position += negativeSpeed * dt;
                else
                    player.Position += negativeSpeed * durationTime;
                    // As in the other branch, this runs on every step regardless of the
                    // indentation above.
                    durationTime -= dt;

                    if (durationTime <= 0)
                    {
                        this.Expire();
                    }

                }
            }
        }

        private void updateSpeed()
        {
            // duration is kept above 0 by the Duration setter's check.
            this.negativeSpeed = this.distance / this.duration;
        }
    }
}
