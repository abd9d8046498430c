/*
 * A push-based offensive skill that blocks the target's buffs and debuffs for a fixed number of
 * hits. At start it records the target and sets CantUseBuff and CantUseDebuff. Each time step sets
 * the flags again until the skill has expired, and also counts durationOnField down. Every push
 * and every defense takes decreaseSkillPush off durationPush, and the skill expires at 0 or below.
 * With the default 3 and a step of 1, any mix of three pushes or defenses ends it. Expire clears
 * both flags on the recorded player.
 */
using System;

namespace AssemblyCSharp.Game
{
    public class Fire : SkillBase
    {
        private int decreaseSkillPush = 1;
        /// <summary>
        /// Declared with new, so it hides an inherited member of the same name. It is set at start
        /// for every target, with no AI_Instance check.
        /// </summary>
        private new Player myPlayer;

        public Fire()
        {
            this.type = SkillType.OFFENSE;
            this.style = SkillStyle.INFECTION;
            this.DurationType = SkillDurationType.PUSH_BASED;
            this.canBroadcast = false;
            this.canCastSelf = false;
            this.canCastOther = true;
            this.cooldown = 3;
            this.globalCooldown = 2;
            this.level = 1;
            this.durationOnField = 20;
            this.durationPush = 3;
            this.durationTime = 1;
            this.life = 1;
            this.instant = false;
            this.passive = false;
            this.decreaseSkillPush = 1;
        }

        public int DecreaseSkillPush
        {
            get
            {
                return this.decreaseSkillPush;
            }

            set
            {
                this.decreaseSkillPush = value;
            }
        }

        /// <summary>
        /// Copies configuration and the current durationPush. The recorded target is left unset in
        /// the copy.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Fire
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

                DecreaseSkillPush = decreaseSkillPush

            };
        }

        public override void ExecuteOnDefense(Player p)
        {
            this.durationPush = this.durationPush - this.decreaseSkillPush;
            // Defenses and pushes share the same <= 0 threshold, so each counts equally toward
            // expiry.
            if (this.durationPush <= 0)
            {
                this.Expire();
            }
        }

        public override void Expire()
        {
            if(myPlayer != null)
            {
                myPlayer.CantUseBuff = false;
                myPlayer.CantUseDebuff = false;
            }            
            base.Expire();
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            // Recorded after the base start so Expire can clear the flags on this same player
            // later.
            myPlayer = player;
            player.CantUseBuff = true;
            player.CantUseDebuff = true;
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            // A push does not change force here. It only spends one step of the remaining count.
            this.durationPush = this.durationPush - this.decreaseSkillPush;
            if (this.durationPush <= 0)
            {
                this.Expire();
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            this.durationOnField = this.durationOnField - dt;
            if (player != null)
            {
                // The flags are set again only before expiry, so they are not turned back on once
                // Expire has cleared them.
                if (!expired)
                {
                    player.CantUseBuff = true;
                    player.CantUseDebuff = true;
                }
            }
        }
    }
}
