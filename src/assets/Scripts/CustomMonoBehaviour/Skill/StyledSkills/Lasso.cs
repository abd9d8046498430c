/*
 * Instant offense skill that drags the affected player back along the track over a fixed time.
 * canCastSkill allows a caster only if it is not in race position 1 and faces forward. It must
 * also trail the player one race position ahead by more than distance, and that player must not be
 * immune to debuffs. Once started, the skill waits LassoTravelingTime plus one second of ticks.
 * Then each tick moves the player by negativeSpeed times the elapsed time until durationTime runs
 * out and the skill expires. Cancelling keeps the clock running but stops the movement.
 */
using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;
using Log = AssemblyCSharp.Debug.LogInterface.Log;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Skill, ami mindenkire hat akit nem buffol ami epp elott van
    /// </summary>
	public class Lasso : SkillBase
    { 
        private float distance = 100;
        private float duration ;
        /// <summary>
        /// updateSpeed keeps this at distance / duration so the whole pull covers distance; for
        /// example, 100 over 2 seconds is 50 per second.
        /// </summary>
        private float negativeSpeed;
        public const float DROPTIME = 1;
        private float lassoTravelingTime;
        private bool forward = true ;

        private bool debugMode = false;

        private bool resetSnailSpeed = true;

        /// <summary>
        /// Seconds left before the pull begins; it keeps falling below zero while the skill runs.
        /// </summary>
        private float starttime ;

        /// <summary>
        /// Holds the caster after canCastSkill and the affected player after start.
        /// </summary>
        private Player myPlayer;

        private Player playerToCatchUp;

        /// <summary>
        /// When true, the remaining time is spent without moving the player.
        /// </summary>
        private bool isCanceled = false;

	    public Lasso() {
            this.Type = SkillType.OFFENSE;
            this.Style = SkillStyle.SPECIAL;
            this.DurationType = SkillDurationType.TIME_BASED;

	        CanCastSelf = false;
	        CanBroadcast = false;
	        CanCastOther = true;

	        this.Instant = true;
	    }
  
        /// <summary>
        /// Meghivja az update fgv t.
        /// </summary>
        public float Distance {
	        get { 
	            return distance; 
	        }
	        set {
	            distance = value;
	            // Recomputes negativeSpeed; duration must already be positive for the result to be
	            // finite.
	            updateSpeed();
	        }
	    }

        /// <summary>
        /// Itt is update fgv van hogy mas legyen benne
        /// </summary>
		public float Duration {
	        get { 
	            return duration; 
            }
	        set {
                // A non-positive duration is reported and ignored, so the old duration and speed
                // are kept.
                if (value <= 0)
                {
                    Console.writeToConsole("Lasso's duration cant be negative or 0!", Severity.ERROR);
                }
                else
                {
                    this.duration = value;
                    updateSpeed();
                }

                // originalDurationTime takes the first value assigned while it is not positive,
                // even a value rejected above.
                if (originalDurationTime <= 0)
                {
                    originalDurationTime = value;
                }
            }
	    }

        public float LassoTravelingTime
        {
            get
            {
                return lassoTravelingTime;
            }

            set
            {
                lassoTravelingTime = value;
            }
        }

        public bool IsCanceled
        {
            get
            {
                return isCanceled;
            }

            set
            {
                isCanceled = value;
            }
        }

        /// <summary>
        /// Distance is assigned before Duration, so updateSpeed runs again once the copied duration
        /// is in place and the clone's speed matches the original.
        /// </summary>
        public override SkillBase createCopy() {
	        return new Lasso
	        {
	            Distance = this.distance,
	            Duration = this.duration,
	            DurationOnField = this.durationOnField,
	            Cooldown = this.cooldown,
	            GlobalCooldown = this.globalCooldown,
	            LassoTravelingTime=this.lassoTravelingTime,
	            DurationType = this.DurationType,
	            Type = this.type,
	            Style = this.style,
	            CanCastSelf = this.canCastSelf,
	            CanBroadcast = this.canBroadcast,
	            CanCastOther = this.CanCastOther,
	            SkillCharge = this.skillCharge,
	            Instant = this.instant,
	            SkillCode = this.skillCode,
                Level = this.level,
                IsCanceled = this.isCanceled
	        };
	    }

	    protected override void ExecuteOnStartOverload(Player player)
	    {
            Console.writeToConsole("Lasso.ExecuteOnStartOverload called. Duration: " + this.duration, Severity.NONE);
            var currentSpeed = player.CurrentSpeed;
            if (currentSpeed > 0)
            {
                forward = false;
            } else
            {
                forward = false;
            }

            // A traveling time of 0.5 gives 1.5 seconds of ticks before the first move.
            starttime = LassoTravelingTime + 1;
            // The countdown restarts from duration on every start.
            durationTime = duration;

            myPlayer = player;
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            if (!expired)
            {
                // This check comes before the decrement at the end of the tick, so movement begins
                // on the tick after starttime has fallen to zero or below.
                if (starttime <= 0.0f)
                {
                    if (!IsCanceled)
                    {
                        if (!forward)
                        {
                            // On the last tick the step is clamped to the remaining durationTime,
                            // so the total move is exactly distance; for example, 0.3 s left with
                            // dt 0.5 moves 50 * 0.3 = 15.
                            if (dt < durationTime)
                            {
                                player.Position -= negativeSpeed * dt;
                            }
                            else
                            {
                                player.Position -= negativeSpeed * durationTime;
                            }
                            durationTime -= dt;
                            if (durationTime <= 0)
                            {
                                Expire();
                            }
                        }
                        else
                        {
                            if (dt < durationTime)
                                player.Position += negativeSpeed * dt;
                            else
                                player.Position += negativeSpeed * durationTime;

                            durationTime -= dt;
                            if (durationTime <= 0)
                            {
                                Expire();
                            }
                        }
                    }
                    else
                    {
                        durationTime -= dt;
                        if (durationTime <= 0)
                        {
                            Expire();
                        }
                    }

                }
                starttime = starttime - dt;
            }
        }

        public override bool canCastSkill(int player_id)
        {
            try {
                myPlayer = Map.getGlobalReference().GetField(player_id).MyPlayer;
                bool result1 = myPlayer.GetRacePosition() != 1 ? true : false;
                bool result2 = myPlayer.FaceForward;

                findPlayerAhead(Map.getGlobalReference());
                // Relies on the playerToCatchUp found above; if it is null, the access throws and
                // the catch returns false.
                bool result3 = !playerToCatchUp.ImmuneToDebuffs;

                // The gap is the Position of the player ahead minus the caster's, so the caster
                // must trail by more than Distance.
                if (GetDistance(Map.getGlobalReference()) > Distance )
                {
                    return result1 && result2 && result3;
                }

                return false;

            } catch (System.NullReferenceException)
            {
                return false;
            }
        }

        /// <summary>
        /// AI casting follows exactly the same rule as a player cast.
        /// </summary>
        public override bool canAICastSkill(Player p)
        {
            if (!canCastSkill(p.Id))
                return false;

            return true;
        }

        private void updateSpeed()
        {
            this.negativeSpeed = distance / duration;
        }

        private void findPlayerAhead(Map m)
        {
            foreach (Field iter in m.GetFieldList())
            {
                // Every field is scanned, so when several players hold the preceding race
                // position, the last one found wins.
                if (iter.MyPlayer.GetRacePosition() == myPlayer.GetRacePosition() - 1)
                {
                    if (debugMode)
                    {
                        Log.logToFile("HolySacriface", "Player" + myPlayer.Id + ": elöttem lévõ verseny pozíciója: " + iter.MyPlayer.GetRacePosition(), Severity.DEBUG);
                        Log.logToFile("HolySacriface", "Player" + myPlayer.Id + ": én verseny pozícióm: " + myPlayer.GetRacePosition(), Severity.DEBUG);
                        Log.logToFile("HolySacriface", "Player" + myPlayer.Id + ": ekkora táv a különbség: " + (iter.MyPlayer.Position - myPlayer.Position), Severity.DEBUG);
                    }
                    playerToCatchUp = iter.MyPlayer;
                }
            }

            // The fallback to race position 1 runs only when no player has been stored by this
            // search or an earlier one.
            if (playerToCatchUp == null)
                playerToCatchUp = Map.getGlobalReference().GetPlayerAtRacePosition(1);
        }

        private float GetDistance(Map map)
        {
            if (playerToCatchUp == null)
                findPlayerAhead(map);

            return playerToCatchUp.Position - myPlayer.Position;
        }
    }
}
