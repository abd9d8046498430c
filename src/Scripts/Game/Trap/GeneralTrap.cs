/*
 * A placed trap that fires a stored skill when its timer runs out. At start it loads durationTime
 * from DurationOnField. Each time step, after the base handling, subtracts dt and calls Expire at
 * 0 or below. Expire, if the trap has not yet expired, gets the Map field at index TrapTarget and
 * calls FireTrap on that field's player. It passes TrapSkillCode, castingPlayer, Position,
 * TrapTarget and TrapLevel, then runs the base expiry. The trap properties are plain storage that
 * the placer fills in before start.
 */
using UnityEngine;
using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;

namespace AssemblyCSharp.Game
{
    public class GeneralTrap : SkillBase
    {
        /// <summary>
        /// Validated and copied, but the timer in this class runs from DurationOnField, not from
        /// this value.
        /// </summary>
        private float duration;
        private int trapSkillCode;
        private int trapTarget;
        private int trapLevel;
        private Player castingPlayer;
        private SkillPosition trapSkillPosition;

        public GeneralTrap()
        {
            Type = SkillType.OFFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.TIME_BASED;

            CanCastSelf = false;
            CanBroadcast = false;
            CanCastOther = true;
            Instant = false;


        }

        public float Duration
        {
            get
            {
                return this.duration;
            }

            set
            {
                // Zero or negative values are rejected with an error and the previous value is
                // kept.
                if (value <= 0)
                {
                    Console.writeToConsole("GeneralTrap's duration cant be negative or 0!", Severity.ERROR, null);
                }
                else
                {
                    this.duration = value;
                }
                // originalDurationTime is filled from the first value passed while it is still 0
                // or below.
                if (this.originalDurationTime <= 0)
                {
                    this.originalDurationTime = value;
                }
            }
        }

        public int TrapSkillCode
        {
            get
            {
                return this.trapSkillCode;
            }

            set
            {
                this.trapSkillCode = value;
            }
        }

        public int TrapTarget
        {
            get
            {
                return this.trapTarget;
            }

            set
            {
                this.trapTarget = value;
            }
        }

        public int TrapLevel
        {
            get
            {
                return this.trapLevel;
            }

            set
            {
                this.trapLevel = value;
            }
        }

        public Player CastingPlayer
        {
            get
            {
                return this.castingPlayer;
            }

            set
            {
                this.castingPlayer = value;
            }
        }

        public SkillPosition TrapSkillPosition
        {
            get
            {
                return this.trapSkillPosition;
            }

            set
            {
                this.trapSkillPosition = value;
            }
        }

        public override SkillBase createCopy()
        {
            // castingPlayer and trapSkillPosition are not copied. A copy fires with a null
            // castingPlayer unless CastingPlayer is set afterwards.
            return new GeneralTrap
            {
                TrapSkillCode = this.trapSkillCode,
                TrapTarget = this.trapTarget,
                TrapLevel = this.trapLevel,
                Duration = this.duration,
                DurationOnField = this.durationOnField,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                DurationType = this.DurationType,
                Type = this.type,
                Style = this.style,
                Position = this.Position,
                CanCastSelf = this.canCastSelf,
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.CanCastOther,
                Instant = this.instant,
                SkillCode = this.skillCode,
                SkillCharge = this.skillCharge,
                Level = this.level
            };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            // The lifetime on the field becomes the countdown. For example, DurationOnField 20
            // with dt 0.5 expires after 40 steps.
            this.durationTime = this.DurationOnField;
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            // The base time step runs before the countdown.
            base.ExecuteTimeOverload(player, dt);
            this.durationTime = this.durationTime - dt;
            if (this.durationTime <= 0)
            {
                this.Expire();
            }
        }

        public override void Expire()
        {
            // FireTrap is called only when expired is false on entry, and always before
            // base.Expire runs.
            if (!expired)
                Map.getGlobalReference().GetField(TrapTarget).MyPlayer.FireTrap(TrapSkillCode, castingPlayer, Position, TrapTarget, TrapLevel);
            base.Expire();
        }
    }
}
