/*
 * Offense skill cast on another player that weakens its pushes. Each push, while durationPush is
 * not negative, subtracts decreasePush from the target's TotalPushForce and counts durationPush
 * down by one. A defense counts it down by decreaseSkillPush instead and leaves push force alone.
 * Reaching zero or below on either path calls Expire, while time ticks only wear down
 * durationOnField. With the default durationPush of 1, a single push costs 5 force and ends the
 * skill.
 */
using static AssemblyCSharp.Debug.LogInterface;
using System;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Eleinte lassit, aztan semmi sem tortenik.
    /// </summary>
    public class Hobble : SkillBase
    {
        /// <summary>
        /// Force taken from TotalPushForce on each counted push.
        /// </summary>
        private float decreasePush;
        /// <summary>
        /// Amount a defense removes from durationPush. A value above the remaining count drives it
        /// negative (for example 1 - 2 = -1), after which both guards skip all work.
        /// </summary>
        private int decreaseSkillPush = 1;

        public Hobble()
        {
            //OFFENSE.PUSH_BASED
            this.type = SkillType.OFFENSE;
            this.DurationType = SkillDurationType.PUSH_BASED;
            this.canBroadcast = false;

            this.canCastSelf = false;
            this.canCastOther = true;

            //Epesen belerunk a size-ba
            this.cooldown = 3;
            this.globalCooldown = 2;
            this.level = 1;
            this.durationOnField = 20;
            this.durationPush = 1;
            this.durationTime = 1;
            this.life = 1;
            this.instant = false;
            this.passive = false;

            decreasePush = 5;
            decreaseSkillPush = 1;

        }

        public float DecreasePush
        {
            get
            {
                return decreasePush;
            }

            set
            {
                decreasePush = value;
            }
        }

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

        /// <summary>
        /// Copies configuration together with castingPlayerId, so the clone keeps who cast it.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Hobble
            {
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.canCastOther,
                CanCastSelf = this.canCastSelf,
                CastingPlayerId = this.castingPlayerId,
                DurationOnField = this.durationOnField,
                DurationPush = this.durationPush,
                DurationTime = this.durationTime,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                DurationType = this.DurationType,
                Type = this.type,
                style = this.style,
                SkillCode = this.skillCode,
                Passive = this.passive,
                Level = this.level,
                Life = this.life,
                Instant = this.instant,
                SkillCharge = this.skillCharge,
                DecreasePush = this.decreasePush,
                DecreaseSkillPush = this.decreaseSkillPush
            };
        }

        public override void ExecuteOnDefense(Player p)
        {
            if(durationPush >= 0)
            {
                // Defenses use their own step size, so they can end the skill faster than pushes
                // do.
                durationPush -= decreaseSkillPush;
                if (durationPush <= 0)
                {
                    Expire();
                }
            }
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            if(durationPush >= 0)
            {
                // Applied before the decrement, so the push that ends the skill still loses force.
                p.TotalPushForce -= decreasePush;
                durationPush--;

                if (durationPush <= 0)
                {
                    Expire();
                }
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            // durationOnField shrinks by the elapsed seconds on every tick.
            durationOnField -= dt;
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
        }  



    }  


}
