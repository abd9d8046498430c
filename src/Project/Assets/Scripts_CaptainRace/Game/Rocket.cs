/*
 * Moves the caster along the field in the direction they face, in two phases driven by time
 * updates. At start it records the player, marks their current speed invalid, blocks buffs, grants
 * debuff immunity, expires every debuff in their skill list, and derives a peak speed and a
 * deceleration from Distance and Duration. Each update keeps the player still for the first second
 * and then moves them at a linearly falling speed. Expire hands the last speed back to the player
 * and lifts the restrictions.
 */
using AssemblyCSharp.Debug;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Rocket skill.
    /// 
    /// Launches the player along their direction. The player cannot use buffs
    /// and is immune to debuffs for the whole duration.
    /// </summary>
    public class Rocket : SkillBase
    {
        /// <summary>
        /// Speed at the end of the slowdown phase; it also enters the peak-speed formula.
        /// </summary>
        private const float V_END = 10.0f;
        /// <summary>
        /// Length in seconds of the standing phase before any movement.
        /// </summary>
        private const float PHASE1_START = 1;

        private float negativeSpeed;
        private float distance = 100f;
        private float time;
        private float duration = 0.5f;
        
        private float v;        
        private float v_max;
        private float steepness;

        private Player myPlayer;
        private bool forward = true;
        private bool playerFaceForwardBeforeStart;

        //_______________________
        // Overriden properties.
        //-----------------------

        public float Distance
        {
            get
            {
                return distance;
            }
            set
            {
                distance = value;
            }
        }

        public float Duration
        {
            get { return duration; }
            set
            {
                if (value <= 0)
                {
                    LogInterface.Console.writeToConsole("Rocket's duration cant be negative or 0!", Severity.ERROR);
                }
                else
                {
                    duration = value;
                }

                // Seeds originalDurationTime from the first value assigned while it is still
                // unset; later assignments leave it alone.
                if (originalDurationTime <= 0)
                {
                    originalDurationTime = value;
                }
            }
        }

        public bool PlayerFaceForwardBeforeStart
        {
            get
            {
                return playerFaceForwardBeforeStart;
            }

            set
            {
                playerFaceForwardBeforeStart = value;
            }
        }
        
        /* 
         *  Override __________________________________________________________________________  Override
         */


        public Rocket()
        {
            Type = SkillType.DEFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.TIME_BASED;

            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;

        }

        public override SkillBase createCopy()
        { 

            return new Rocket
                {                    
                    Distance = distance,
                    Duration = duration,                    
                    Cooldown = cooldown,
                    GlobalCooldown = globalCooldown,
                    DurationType = DurationType,
                    Type = type,
                    Style = style,
                    CanCastSelf = canCastSelf,
                    CanBroadcast = canBroadcast,
                    CanCastOther = CanCastOther,
                    SkillCharge = skillCharge,
                    Instant = instant,
                    SkillCode = skillCode,
                };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            playerFaceForwardBeforeStart = player.FaceForward;

            LogInterface.Console.writeToConsole("Rocket.ExecuteOnStartOverload called. Duration: " + duration);
            base.ExecuteOnStartOverload(player);

            durationTime = duration;

            time = 0f;

            myPlayer = player;
            player.IsCurrentSpeedValid = false;
            player.CantUseBuff = true;
            player.ImmuneToDebuffs = true;

            foreach (SkillBase skill in player.SkillList)
            {
                if (skill.Type == SkillType.DEBUFF)
                {
                    skill.Expire();
                }
            }

            // Speed falls linearly from v_max to V_END over Duration, so its average (v_max +
            // V_END) / 2 equals Distance / Duration and the player covers Distance. With the
            // defaults 100 and 0.5: v_max = 2*100/0.5 - 10 = 390 and steepness = (390 - 10) / 0.5
            // = 760.
            v_max = 2 * Distance / Duration - V_END;
            steepness = (v_max - V_END) / Duration;
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);

            if (expired)
            {
                return;
            }

            // Set again on every update, so anything that clears these flags during the flight is
            // overridden on the next step.
            player.CantUseBuff = true;
            player.ImmuneToDebuffs = true;

            // Up to one second the player stays put; after that v = v_max - (time - 1) *
            // steepness, so at time 1.25 with the defaults v = 390 - 0.25*760 = 200.
            if (time <= PHASE1_START)
            {
                // Phase 1:
                // ---------

                v = 0;
            }
            else
            {
                // Phase 2:
                // ---------

                v = v_max - (time - PHASE1_START) * steepness;
            }

            // Direction is read from FaceForward at each step, so turning the player mid-flight
            // reverses the motion.
            if (player.FaceForward)
            {
                player.Position += v * dt;
            }
            else
            {
                player.Position -= v * dt;
            }

            durationTime -= dt;
            time += dt;

            // durationTime starts at Duration, so this fires once the elapsed time reaches
            // Duration plus the one-second standing phase, which is 1.5 s with the defaults.
            if (durationTime + PHASE1_START <= 0)
            {
                Expire();
            }
        }

        public override void Expire()
        {
            if (myPlayer != null)
            {
                myPlayer.IsCurrentSpeedValid = true;
                myPlayer.CantUseBuff = false;
                // The last computed speed becomes the player's CurrentSpeed, so they leave the
                // rocket near V_END rather than stopping; if the skill never started, myPlayer is
                // null and only the base expire runs.
                myPlayer.CurrentSpeed = v;
                myPlayer.ImmuneToDebuffs = false;
            }
            
            base.Expire();
        }
    }
}
