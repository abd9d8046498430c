/*
 * Self-cast defense skill that shortens the cooldowns of the player's other skills at random
 * moments over duration seconds. Start picks a random number of windows between minProccNumber and
 * maxProccNumber, divides duration into equal windows and picks a random offset inside the first
 * one. On each tick, once the time counter passes the current window's start plus its offset, the
 * skill fires the special event. It then cuts the other cooldowns by negativeCD, moves to the next
 * window and draws a new offset. This repeats until durationTime runs out.
 */
using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// A durationtime alatt veletlen idopontokban csokkenti a tobbi skill cooldownjat.
    /// </summary>
    public class Lucky : SkillBase
    {
        private float timeCounter;//melyik oraban vagyunk
        /// <summary>
        /// Length of each window in seconds, equal to duration divided by the window count.
        /// </summary>
        private float windowSize;//Duration/randomErtek
        private int windowCounter;//melyikabloban vagyunk
        /// <summary>
        /// Random offset of the next trigger within its window.
        /// </summary>
        private float nextProcc;

        private int minProccNumber = 3;//hany blokkot hozunk lete Minimum
        private int maxProccNumber = 9;//hany blokkot hozunk lete Max

        /// <summary>
        /// Duration: A skill hany masodpercig lesz
        /// </summary>
		private float duration = 30;

        /// <summary>
        /// NegativeCD: Olyan skill cooldown csokkentese, ami most nem a skill miatt lett blokkolva
        /// </summary>
        private float negativeCD = 2;

        public Lucky(){
            this.Type = SkillType.DEFENSE;
            this.DurationType = SkillDurationType.TIME_BASED;

            this.MinProccNumber = 3;
            this.MaxProccNumber = 9;
            this.NegativeCD = 2f;

            this.timeCounter = 0;
            this.windowSize = 1;
            this.windowCounter = 0;
            this.nextProcc = 0;
            this.duration = 30;

            this.durationTime = 30;

            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;

            durationOnField = 20;
            durationPush = 5;
            // durationTime stays 0 until start copies duration into it.
            durationTime = 0;
        }
        /// <summary>
        /// pl 99
        /// </summary>
        public int MaxProccNumber{
            get {
                return maxProccNumber;
            }
            set {
                // Non-positive values are reported and the old value is kept.
                if (value <= 0)
                {
                    Console.writeToConsole("MaxProccNumber's duration cant be negative or 0!", Severity.ERROR);
                }
                else
                {
                    this.maxProccNumber = value;
                }
            }
        }

        /// <summary>
        /// pl 3
        /// </summary>
        public int MinProccNumber{
            get {
                return minProccNumber;
            }
            set {
                if (value <= 0)
                {
                    Console.writeToConsole("MinProccNumber's duration cant be negative or 0!", Severity.ERROR);
                }
                else
                {
                    this.minProccNumber = value;
                }
            }
        }

        /// <summary>
        /// 30
        /// </summary>
		public float Duration {
	        get { 
	            return duration; 
            }
	        set {
                if (value <= 0)
                {
                    Console.writeToConsole("Lucky's duration cant be negative or 0!", Severity.ERROR);
                }
                else
                {
                    this.duration = value;
                }

                // originalDurationTime takes the first value assigned while it is not positive.
                if (originalDurationTime <= 0)
                {
                    originalDurationTime = value;
                }
            }
	    }

        /// <summary>
        /// 2 value
        /// </summary>
        public float NegativeCD{
            get {
                return negativeCD;
            }
            set {
                if (value <= 0)
                {
                    Console.writeToConsole("NegativeCD's duration cant be negative or 0!", Severity.ERROR);
                }
                else
                {
                    this.negativeCD = value;
                }
            }
        }

        /// <summary>
        /// OriginalDurationTime is set before Duration, so the Duration setter keeps a positive
        /// copied value instead of overwriting it. The window counters are copied as they stand,
        /// and start resets them.
        /// </summary>
        public override SkillBase createCopy(){
            return new Lucky
            {
                OriginalDurationTime = this.originalDurationTime,
                Duration = this.duration,
                DurationTime = this.durationTime,
                DurationOnField = this.durationOnField,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                MinProccNumber = this.MinProccNumber,
                MaxProccNumber = this.MaxProccNumber,
                NegativeCD = this.NegativeCD,
                timeCounter = this.timeCounter,
                windowSize = this.windowSize,
                windowCounter = this.windowCounter,
                nextProcc = this.nextProcc,
                SkillCharge=this.skillCharge,
                DurationType = this.DurationType,
                Type = this.type,
                Style = this.style,
                CanCastSelf = this.canCastSelf,
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.CanCastOther,
                Instant = this.instant,
                SkillCode = this.skillCode,
            };
        }


        protected override void ExecuteOnStartOverload(Player player)
        {
            Console.writeToConsole("Lucky.ExecuteOnStartOverload called. Duration: " + this.duration, Severity.NONE);
            timeCounter = 0;
            // UnityEngine.Random.Range with integers excludes the maximum, so the defaults give 3
            // to 8 windows.
            int randomValue = UnityEngine.Random.Range(minProccNumber, maxProccNumber);
            // Example: 30 seconds and 5 windows give 6-second windows.
            windowSize = Duration / randomValue;
            windowCounter = 0;
            // Float Range includes both ends, so a trigger may fall at the very start or end of a
            // window.
            nextProcc = UnityEngine.Random.Range(0, windowSize);

            durationTime = duration;
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            if (!expired)
            {
                // The first clause stops triggers once a window would start at or past Duration;
                // with 6-second windows, window 5 starts at 30 and never fires. The second clause
                // waits until timeCounter reaches the window start plus its offset. At most one
                // trigger fires per tick.
                if (windowCounter * windowSize < Duration && windowCounter* windowSize + nextProcc <= timeCounter)
                {

                    CastSpecialEvent();
                    // SkillCode identifies this skill, so its own cooldown is left out of the
                    // reduction.
                    player.SkillStates.decreaseCooldownsExceptOne(this.SkillCode, this.NegativeCD);
                    windowCounter++;
                    nextProcc = UnityEngine.Random.Range(0, windowSize);

                }
                durationTime -= dt;
                // timeCounter advances after the check, so the first tick compares against 0 and
                // an offset of 0 fires at once.
                timeCounter += dt;
                if (durationTime <= 0)
                {
                    Expire();
                }
            }
        }


    }
}
