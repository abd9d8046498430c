/*
 * A timed offensive skill that is cast on another player. While it is active, it blocks that
 * player's buffs and debuffs, but only if the player has an AI_Instance, and it lowers the
 * player's push force on each push. At start the skill records the target and sets CantUseBuff and
 * CantUseDebuff. Each time step subtracts dt from durationTime and sets the flags again until the
 * skill has expired. Expire clears the flags on the recorded player and then runs the base expiry.
 */
namespace AssemblyCSharp.Game
{
    public class Alcohol : SkillBase
    {
        /// <summary>
        /// Declared with new, so it hides an inherited member of the same name. It is assigned only
        /// when the target has an AI_Instance, and Expire resets flags only through this reference.
        /// </summary>
        private new Player myPlayer;
        private float decreasePush;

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

        public Alcohol()
        {
            Type = SkillType.OFFENSE;
            Style = SkillStyle.SPECIAL;
            DurationType = SkillDurationType.TIME_BASED;
            Instant = false;
            // Three time units, in the same units as dt. Each defense also removes one whole unit.
            this.durationTime = 3;
            CanCastSelf = false;
            CanBroadcast = false;
            CanCastOther = true;
        }

        /// <summary>
        /// Copies the configuration values onto a fresh instance. The runtime target in myPlayer is
        /// not carried over, so every copy starts unbound.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Alcohol
            {
                DurationOnField = this.durationOnField,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                DurationTime = this.durationTime,
                Type = this.type,
                Style = this.style,
                DurationType = this.DurationType,
                CanCastSelf = this.canCastSelf,
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.CanCastOther,
                Instant = this.instant,
                SkillCode = this.skillCode,
                DecreasePush = this.decreasePush,
                Level = this.level,
                SkillCharge = this.skillCharge
            };
        }

        public override void ExecuteOnDefense(Player p)
        {
            base.ExecuteOnDefense(p);
            // A defense shortens the remaining time by exactly 1. For example, 3.0 becomes 2.0, on
            // top of the normal per-step countdown.
            durationTime--;
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            if (player.AI_Instance != null)
            {
                myPlayer = player;
                player.CantUseBuff = true;
                player.CantUseDebuff = true;
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            // The countdown runs before the expiry test, and the test is strict. So a value that
            // lands exactly on 0 survives one more step before Expire.
            durationTime = durationTime - dt;
            // The flags are set again on every step until expired. A target without an AI_Instance
            // is never flagged.
            if (player.AI_Instance != null && expired == false)
            {
                player.CantUseBuff = true;
                player.CantUseDebuff = true;
            }
            if (durationTime < 0)
            {
                Expire();
            }
        }

        public override void Expire()
        {
            // myPlayer stays null when the target had no AI_Instance at start, so there is nothing
            // to undo.
            if (myPlayer != null)
            {
                if (myPlayer.AI_Instance != null)
                {
                    myPlayer.CantUseBuff = false;
                    myPlayer.CantUseDebuff = false;
                }
            }
            base.Expire();
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            // The penalty applies only while time remains. Once durationTime reaches 0 or below,
            // pushes are left unchanged.
            if (durationTime > 0)
            {
                p.TotalPushForce = p.TotalPushForce - decreasePush;
            }
        }
    }
}
