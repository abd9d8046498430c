/*
 * A push-based offensive skill that weakens the target's pushes with a penalty that shrinks each
 * time. Each push subtracts decreasePush from TotalPushForce, then cuts decreasePush by
 * decreasePushPercent percent, and lowers durationPush by decreaseSkillPush. The skill expires
 * once durationPush reaches 0 or below. Defenses also use up durationPush, but they expire the
 * skill only when it drops below 0. Time steps count durationOnField down after the base handling.
 * File logging runs only while debugMode is true.
 */
using AssemblyCSharp.Debug;
using static AssemblyCSharp.Debug.LogInterface;

namespace AssemblyCSharp.Game
{
    public class Blizzard : SkillBase
    {
        /// <summary>
        /// How much durationPush drops on each push or defense. The default is 1.
        /// </summary>
        private int decreaseSkillPush = 1;

        private float decreasePush;

        /// <summary>
        /// A percentage, normally from 0 to 100. Each push multiplies decreasePush by (1 - percent
        /// / 100), so 20 keeps 80% of it.
        /// </summary>
        private float decreasePushPercent;

        private bool debugMode;

        public Blizzard()
        {
            this.type = SkillType.OFFENSE;
            this.DurationType = SkillDurationType.PUSH_BASED;
            this.canBroadcast = false;
            this.canCastSelf = false;
            this.canCastOther = true;
            this.cooldown = 3;
            this.globalCooldown = 2;
            this.level = 1;
            this.durationOnField = 20;
            // With 2 and a step of 1, the first push leaves 1 and the second leaves 0 and expires,
            // so exactly two pushes are weakened.
            this.durationPush = 2;
            this.durationTime = 1;
            this.life = 1;
            this.instant = false;
            this.passive = false;
            this.decreasePush = 10.0f;
            this.decreasePushPercent = 20.0f;
        }

        public float DecreasePush
        {
            get
            {
                return this.decreasePush;
            }

            set
            {
                this.decreasePush = value;
            }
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

        public float DecreasePushPercent
        {
            get
            {
                return this.decreasePushPercent;
            }

            set
            {
                this.decreasePushPercent = value;
            }
        }

        /// <summary>
        /// Copies the current values, not the constructor defaults. A copy taken after some pushes
        /// therefore carries the already reduced decreasePush and durationPush.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Blizzard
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
                DurationType = DurationType,
                Type = type,
                style = style,
                SkillCode = skillCode,
                Passive = passive,
                Level = level,
                Life = life,
                Instant = instant,
                SkillCharge = skillCharge,
                DecreasePush = decreasePush,
                DecreaseSkillPush = decreaseSkillPush,
                DecreasePushPercent = decreasePushPercent


            };
        }

        public override void ExecuteOnDefense(Player p)
        {
            // This test is strict (< 0) while the push path uses <= 0. Starting from 2, defenses
            // alone need three hits (1, 0, -1) to expire the skill.
            this.durationPush = this.durationPush - this.decreaseSkillPush;
            if (this.durationPush < 0)
            {
                this.Expire();
            }
        }

        protected override void ExecuteOnPushOverload(Player p)
        {

            if (this.debugMode)
            {
                Log.logToFile("Blizzard", "Player" + p.Id + ": TotalPushForce: " + p.TotalPushForce, Severity.DEBUG);
                Log.logToFile("Blizzard", "Player" + p.Id + ": decreasePush: " + this.decreasePush, Severity.DEBUG);
            }

            // The full current penalty is applied first. The shrink on the next line only affects
            // later pushes.
            p.TotalPushForce = p.TotalPushForce - this.decreasePush;
            // Worked example with 10 and 20%: the first push takes off 10 and the penalty becomes
            // 8. The second takes off 8 and the penalty becomes 6.4, for a total of 18 over the
            // default two pushes.
            this.decreasePush = this.decreasePush * (1.0f - this.decreasePushPercent / 100.0f);

            if (this.debugMode)
            {
                Log.logToFile("Blizzard", "Player" + p.Id + ": módosított TotalPushForce: " + p.TotalPushForce, Severity.DEBUG);
                Log.logToFile("Blizzard", "Player" + p.Id + ": módosított decreasePush: " + this.decreasePush, Severity.DEBUG);
            }

            this.durationPush = this.durationPush - this.decreaseSkillPush;

            if (this.debugMode)
            {
                Log.logToFile("Blizzard", "Player" + p.Id + ": hátralevő lökések száma: " + this.durationPush, Severity.DEBUG);
            }


            // Uses <= 0, so the push that brings durationPush to 0 is the last one weakened.
            if (this.durationPush <= 0)
            {
                if (this.debugMode)
                {
                    Log.logToFile("Blizzard", "Player" + p.Id + ": Lejárt a skill ", Severity.DEBUG);
                }

                this.Expire();
            }

            if (this.debugMode)
            {
                Log.logToFile("Blizzard", "Player" + p.Id + ": Playeren lévő skillek száma: " + p.SkillList.Count, Severity.DEBUG);
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            // Counted down by dt only after the base time handling has run.
            this.durationOnField = this.durationOnField - dt;
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            if (this.debugMode)
            {
                Log.logToFile("Blizzard", "Player" + player.Id + ": Új skill került rád ", Severity.DEBUG);
            }

            // The arrival is logged before the base start logic runs.
            base.ExecuteOnStartOverload(player);
        }
    }
}
