/*
 * Offense skill cast on another player that locks the target out of buffs and debuffs while it
 * lasts. Start sets CantUseBuff and CantUseDebuff and remembers the player, and every unexpired
 * time tick sets both flags again. Pushes and defenses both subtract decreaseSkillPush from
 * durationPush and call Expire once it is zero or below. Expire clears both flags on the
 * remembered player before the base expiry runs.
 */
namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Push alapo, ér 3 pusht, de ha velethockas van akkor ott is eltunik.
    /// A karaktert blokkolja el a targyszereles allapotot.
    /// </summary>
    public class Infection : SkillBase
    {
        /// <summary>
        /// Set by ExecuteOnStartOverload. It stays null on a clone that was never started, and
        /// Expire then skips the flag reset.
        /// </summary>
        private Player myPlayer;
        private int decreaseSkillPush = 1;

        public Infection()
        {
            this.type = SkillType.OFFENSE;

            this.style = SkillStyle.INFECTION;

            this.DurationType = SkillDurationType.PUSH_BASED;
            this.canBroadcast = false;

            this.canCastSelf = false;
            this.canCastOther = true;

            //Epesen belerunk a size-ba
            this.cooldown = 3;
            this.globalCooldown = 2;
            this.level = 1;
            this.durationOnField = 20;
            // With a step of 1, any three pushes or defenses end the skill; for example, one push
            // and two defenses take the count 3, 2, 1, 0.
            this.durationPush = 3;
            this.durationTime = 1;
            this.life = 1;
            this.instant = false;
            this.passive = false;


            decreaseSkillPush = 1;
        }

        /// <summary>
        /// Azt határozza meg, hogy mennyivel kell csökkentenie a másik skillnek a hátralevõ idejét, hogy lejáruljon.
        /// Alapból 1 (Így ha másnak 3 push csúszása van akkorenyit már nem csökkent ez a skill).
        /// </summary>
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
        /// The clone starts with no remembered player.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Infection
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
                Type = this.type,
                style = this.style,
                SkillCode = this.skillCode,
                Passive = this.passive,
                Level = this.level,
                Life = this.life,
                Instant = this.instant,
                SkillCharge = this.skillCharge,
                DurationType = this.DurationType,
                DecreaseSkillPush = this.decreaseSkillPush
            };
        }

        public override void ExecuteOnDefense(Player p)
        {
            durationPush -= decreaseSkillPush;
            if (durationPush <= 0)
            {
                Expire();
            }
        }

        public override void Expire()
        {
            if (myPlayer != null)
            {
                // Both flags go back to false, undoing what start and each tick set.
                myPlayer.CantUseBuff = false;
                myPlayer.CantUseDebuff = false;
            }
            base.Expire();
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            myPlayer = player;
            player.CantUseBuff = true;
            player.CantUseDebuff = true;
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            durationPush -= decreaseSkillPush;
            if (durationPush <= 0)
            {
                Expire();
            }

        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            // durationOnField counts down in seconds alongside the push count.
            durationOnField -= dt;
            // Setting the flags again each tick keeps them true until expiry, even if other code
            // clears them between ticks.
            if (player != null && !expired)
            {
                player.CantUseBuff = true;
                player.CantUseDebuff = true;
            }
        }




    }  


}
