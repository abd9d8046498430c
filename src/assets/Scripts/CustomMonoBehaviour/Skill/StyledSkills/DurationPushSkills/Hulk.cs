/*
 * Self-cast defense skill that raises a player's Speed and Strength for a fixed number of pushes.
 * Every time tick while the skill is not expired adds increaseSpeed and increaseStrength to the
 * player's current attributes. Each push counts durationPush down by one and expires the skill
 * when the count hits zero. After expiry the IsExpired guard makes pushes do nothing. The
 * debugMode flag only controls file logging of attributes and remaining pushes.
 */
using AssemblyCSharp.Debug;
using static AssemblyCSharp.Debug.LogInterface;
using System;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// A skill Strength-et es Speed-et noveli meg tetszõleges számú Push-ig.
    /// </summary>
    public class Hulk : SkillBase
    {
        /// <summary>
        /// Amounts added to CurrentAttributes.Speed and Strength on each unexpired tick; both
        /// default to 100.
        /// </summary>
        private float increaseSpeed;
        private float increaseStrength;

        /// <summary>
        /// While false, every logging branch below is skipped; when true, entries go to the Hulk
        /// log with DEBUG severity.
        /// </summary>
        private bool debugMode = false;

        public Hulk()
        {
            //DEFENCE.PUSH_BASED
            this.type = SkillType.DEFENSE;

            this.DurationType = SkillDurationType.PUSH_BASED;

            this.canBroadcast = false;

            this.canCastSelf = true;
            this.canCastOther = false;

            //Epesen belerunk a size-ba
            this.cooldown = 3;
            this.globalCooldown = 2;
            this.level = 1;
            this.durationOnField = 20;
            // Starting at 3 and stepping by one, the count reaches exactly 0 on the third push,
            // which is the value the equality check in ExecuteOnPushOverload waits for.
            this.durationPush = 3;
            this.durationTime = 1;
            this.life = 1;
            this.instant = false;
            this.passive = false;

            this.increaseSpeed = 100;
            this.increaseStrength = 100;

        }

        public float IncreaseStrength
        {
            get
            {
                return increaseStrength;
            }

            set
            {
                increaseStrength = value;
            }
        }

        public float IncreaseSpeed
        {
            get
            {
                return increaseSpeed;
            }

            set
            {
                increaseSpeed = value;
            }
        }

        /// <summary>
        /// Copies configuration including both bonuses; debugMode keeps its default in the clone.
        /// </summary>
        public override SkillBase createCopy()
        {
            return new Hulk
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
                IncreaseSpeed = this.increaseSpeed,
                IncreaseStrength = this.increaseStrength
            };
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            if (debugMode)
                Log.logToFile("Hulk", "Player" + p.Id + ": Push Kezdete", Severity.DEBUG);

            // Once Expire has run, later pushes leave durationPush at 0 and only the push-start
            // log can fire.
            if (!IsExpired())
            {
                if (debugMode)
                {
                    Log.logToFile("Hulk", "Player" + p.Id + ": Elötte Speed: " + p.CurrentAttributes.Speed, Severity.DEBUG);
                    Log.logToFile("Hulk", "Player" + p.Id + ": Elötte Strength: " + p.CurrentAttributes.Strength, Severity.DEBUG);
                }

                durationPush--;

                if (debugMode)
                {
                    Log.logToFile("Hulk", "Player" + p.Id + ": Utána Speed: " + p.CurrentAttributes.Speed, Severity.DEBUG);
                    Log.logToFile("Hulk", "Player" + p.Id + ": Utána Strength: " + p.CurrentAttributes.Strength, Severity.DEBUG);
                    Log.logToFile("Hulk", "Player" + p.Id + ": Hátralévõ Pushok száma: " + durationPush, Severity.DEBUG);
                }
                    
                if (durationPush == 0)
                {
                    Expire();
                    if (debugMode)
                    {
                        Log.logToFile("Hulk", "Player" + p.Id + ": Hátralévõ Pushok száma: " + durationPush, Severity.DEBUG);
                        Log.logToFile("Hulk", "Player" + p.Id + ": Lejárt a skill", Severity.DEBUG);
                    }
                        
                }
            }

        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            // The bonus is added ahead of the base tick logic, and only while the expired flag is
            // still unset.
            if (!expired)
            {
                player.CurrentAttributes.Speed += increaseSpeed;
                player.CurrentAttributes.Strength += increaseStrength;
            }

            base.ExecuteTimeOverload(player, dt);
        }

        /// <summary>
        /// Only forwards to the base start; no attribute changes at cast time.
        /// </summary>
        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
        }
    }
}
