/*
 * Self-cast revenge-style skill that scales the owner's SlowDown by (1 - slow) when it starts,
 * after saving the previous value. It then counts pushes and defenses down from
 * originalDurationPush, and each push also adds speedDebuff to the player's current Speed. Once
 * the count drops below zero, Expire undoes the SlowDown change on the player stored at start.
 * ExecuteOnStartOverload must therefore run before any push, defense or expiry.
 */
namespace AssemblyCSharp.Game
{
    public class Intimidation_Revenge : SkillBase
    {
        private Player p;
        /// <summary>
        /// slow is the fraction taken off SlowDown at start; the default of 1 multiplies SlowDown
        /// by zero.
        /// </summary>
        private float slow = 1, speedDebuff = 0.1f;
        private float slowDownBefore;

        public Intimidation_Revenge()
        {
            this.type = SkillType.OFFENSE;
            this.style = SkillStyle.REVENGE;
            this.DurationType = SkillDurationType.PUSH_BASED;
            // Start copies this into durationPush. Because the count is decremented before the
            // below-zero check, 2 expires on the third push or defense (2, 1, 0, -1).
            this.originalDurationPush = 2;
            this.instant = true;

            this.canCastSelf = true;
            this.canCastOther = false;
            this.canBroadcast = false;
        }

        public float Slow
        {
            set
            {
                this.slow = value;
            }
        }

        public float SpeedDebuff
        {
            set
            {
                this.speedDebuff = value;
            }
        }

        /// <summary>
        /// Only configuration is copied; the stored player and saved SlowDown are filled in when
        /// the clone starts.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Intimidation_Revenge
            {
                Slow = slow,
                SpeedDebuff = this.speedDebuff,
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
                OriginalDurationPush = originalDurationPush,
                Instant = instant,
                SkillCode = skillCode,
            };
        }

        public override void ExecuteOnDefense(Player p)
        {
            base.ExecuteOnDefense(p);
            this.durationPush--;

            if (this.durationPush < 0)
            {
                this.Expire();
            }
        }

        public override void Expire()
        {
            base.Expire();
            // With slow at 1 the start multiplier was 0, so dividing by (1 - slow) cannot undo it
            // and the saved value is restored instead. Otherwise the division reverses the
            // multiply: with slow 0.25, SlowDown 4 became 3 at start and returns to 4.
            if (this.slow == 1f)
            {
                this.p.SlowDown = this.slowDownBefore;
            }
            else
            {
                this.p.SlowDown /= (1f - this.slow);
            }
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            this.p = player;
            // Saved before the multiply, so the slow == 1 branch of Expire can restore it.
            this.slowDownBefore = this.p.SlowDown;
            this.p.SlowDown *= (1f - this.slow);
            this.durationPush = this.originalDurationPush;
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            base.ExecuteOnPushOverload(p);
            p.CurrentAttributes.Speed += this.speedDebuff;
            this.durationPush--;

            if (this.durationPush < 0)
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
