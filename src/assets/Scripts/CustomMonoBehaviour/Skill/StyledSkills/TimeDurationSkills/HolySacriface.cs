/*
 * Self-cast defense skill that pulls a trailing player toward the player directly ahead over
 * catchUpTime seconds. For a caster in race position 1, start only reinitialises cooldowns and
 * expires. Otherwise start stretches durationTime to at least catchUpTime and divides both pulling
 * factors by 100. It also makes the player immune to debuffs and unable to use buffs or debuffs.
 * Each tick counts durationTime down, expires at zero, and moves the player by a share of the
 * scaled gap. Expire clears all three flags, and the AI casts only when the gap exceeds 100.
 */
using System;
using AssemblyCSharp.Debug;
using static AssemblyCSharp.Debug.LogInterface;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Ha az elso tavolsag meghalad egy konstanst (100), akkor automatikusan beindul.
    /// </summary>
    public class HolySacriface : SkillBase
    {
        private bool debugMode = false;

        private const float AI_ACTIVATION_DISTANCE = 100f;    

        /// <summary>
        /// Remaining seconds of the pull; below zero, the tick stops pulling and lifts the debuff
        /// immunity.
        /// </summary>
        private float catchUpTime;//masodpercekben megadva

        /// <summary>
        /// Base share of the gap that is pulled, divided by 100 at start.
        /// </summary>
        private float pullingMeasure;//konstans onmagaban

        /// <summary>
        /// Reduction of that share per player behind the caster, also divided by 100 at start.
        /// </summary>
        private float pullingRuin;//a skillhez rapakolodik a palyan

        private Player myPlayer;

        /// <summary>
        /// Found once, then reused by GetDistance until this instance searches again.
        /// </summary>
        private Player playerToCatchUp;//AI altal hasznalt periodikusan frissitett player

        public HolySacriface()
        {
            this.type = SkillType.DEFENSE;

            this.DurationType = SkillDurationType.TIME_BASED;

            this.canBroadcast = false;

            //Epesen belerunk a size-ba
            this.cooldown = 3;
            this.globalCooldown = 2;
            this.level = 1;
            this.durationOnField = 20;
            this.durationPush = 1;
            this.durationTime = 4;
            this.life = 1;
            this.instant = false;
            this.passive = false;

            this.canCastSelf = true;
            this.canCastOther = false;
        }

        /// <summary>
        /// A kesleltetett hatas bekovetkezesi idejet hatarozza meg (masodpercben).
        /// </summary>
        public float CatchUpTime
        {
            get
            {
                return catchUpTime;
            }

            set
            {
                catchUpTime = value;
            }
        }

        /// <summary>
        /// A pozicio javitassal (jatekban barmy) kapcsolatos valtozo, konstans.
        /// </summary>
        public float PullingMeasure
        {
            get
            {
                return pullingMeasure;
            }

            set
            {
                pullingMeasure = value;
            }
        }

        /// <summary>
        /// Pozicionalas spec. targyrol, ez nem konstans.
        /// Befolyasolja, hogy mekkora mertekben kell tavolsagot javitani.
        /// </summary>
        public float PullingRuin
        {
            get
            {
                return pullingRuin;
            }

            set
            {
                pullingRuin = value;
            }
        }

        public override SkillBase createCopy()
        {
            return new HolySacriface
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
                CatchUpTime = this.catchUpTime,
                PullingMeasure = this.pullingMeasure,
                PullingRuin = this.pullingRuin,
            };
        }

        /// <summary>
        /// myPlayer is null when start returned early for race position 1, so only the base expiry
        /// happens then.
        /// </summary>
        public override void Expire()
        {
            base.Expire();
            if (myPlayer != null)
            {
                myPlayer.CantUseBuff = false;
                myPlayer.CantUseDebuff = false;
                myPlayer.ImmuneToDebuffs = false;
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            durationTime -= dt;

            if(debugMode)
                Log.logToFile("HolySacriface", "Player" + player.Id + ": hátralévõ idõ: " + DurationTime.ToString(), Severity.DEBUG);

            if (durationTime <= 0)
            {
                if(debugMode)
                    Log.logToFile("HolySacriface", "Player" + player.Id + ": én pozícióm: " + player.Position.ToString(), Severity.DEBUG);

                Expire();
            }

            float distance = GetDistance(Map.getGlobalReference());

            // A negative gap means the player has passed its target. The pull stops and immunity
            // is lifted, but the buff and debuff locks stay until Expire.
            if ((distance < 0) || catchUpTime < 0)
            {
                myPlayer.ImmuneToDebuffs = false;
                return;
            }     

            // Example: pullingMeasure 50 and pullingRuin 10 become 0.5 and 0.1 at start. With 4
            // players and race position 3, the factor is 0.5 - 0.1 * (4 - 3) = 0.4, so a gap of
            // 200 becomes 80.
            distance *= pullingMeasure - pullingRuin * (Map.getGlobalReference().NumberOfPlayers - myPlayer.GetRacePosition());

            float speed = 0;

            // While more time remains than this tick, the scaled gap is spread over catchUpTime:
            // 80 over 2 seconds is 40 per second, or 0.8 per 0.02 s tick. Otherwise the rest is
            // covered in this one tick.
            if (dt < catchUpTime)
            {
                speed = distance / catchUpTime;
            }
            else
            {
                speed = distance / dt;
            }

            myPlayer.Position += speed * dt;

            // Counts the pull window down; once it is negative, the early return above takes over.
            catchUpTime -= dt;

        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            // A caster in race position 1 has nobody ahead, so cooldowns are reinitialised with 0
            // and the skill ends before any flag or factor changes.
            if (player.GetRacePosition() == 1)
            {
                player.initCoolDownList(0);
                Expire();
                return;
            }

            base.ExecuteOnStartOverload(player);

            // Keeps the skill from expiring before the pull window ends; for example, a
            // catchUpTime of 6 raises the default 4 to 6.
            if(catchUpTime > durationTime)
            {
                durationTime = catchUpTime;
            }

            pullingMeasure /= AI_ACTIVATION_DISTANCE;
            pullingRuin /= AI_ACTIVATION_DISTANCE;

            myPlayer = player;
            // Stays set until the pull window closes, the player passes its target, or Expire
            // runs.
            myPlayer.ImmuneToDebuffs = true;

            if(debugMode)
            {
                Log.logToFile("HolySacriface", "Player" + player.Id + ": poziciom: " + player.GetRacePosition(), Severity.DEBUG);
                Log.logToFile("HolySacriface", "Player" + player.Id + ": fieldek száma: " + player.Map.GetFieldList().Count, Severity.DEBUG);
            }                      

            if (player.GetRacePosition() != 1)
            {
                if (debugMode)
                    Log.logToFile("HolySacriface", "Player" + player.Id + ": Nem vagyok elsõ", Severity.DEBUG);

                if (debugMode)
                {
                    Log.logToFile("HolySacriface", "Player" + player.Id + ": GetRacePosition " + player.GetRacePosition(), Severity.DEBUG);
                    Log.logToFile("HolySacriface", "Player" + player.Id + ": pullingMeasure " + pullingMeasure, Severity.DEBUG);
                    Log.logToFile("HolySacriface", "Player" + player.Id + ": pullingRuin " + pullingRuin, Severity.DEBUG);
                    Log.logToFile("HolySacriface", "Player" + player.Id + ": GetDistance(player.Map) " + GetDistance(player.Map), Severity.DEBUG);
                }
                // Only Expire lifts these locks.
                player.CantUseBuff = true;
                player.CantUseDebuff = true;
            }
        }

        public override bool canCastSkill(int player_id)
        {
            try {
                // Only players not in race position 1 may cast; a missing field or player raises
                // NullReferenceException and yields false.
                return Map.getGlobalReference().GetField(player_id).MyPlayer.GetRacePosition() != 1 ? true : false;
            } catch (NullReferenceException)
            {
                return false;
            }
            
        }

        public override bool canAICastSkill(Player p)
        {
            if (!canCastSkill(p.Id))
                return false;

            // Stores p as myPlayer so findPlayerAhead and GetDistance measure from the AI's
            // player.
            myPlayer = p;
            findPlayerAhead(Map.getGlobalReference());
            if (GetDistance(Map.getGlobalReference()) > AI_ACTIVATION_DISTANCE)
            {
                return true;
            }
            return false;
        }

        private void findPlayerAhead(Map m)
        {
            foreach (Field iter in m.GetFieldList())
            {
                // The last field whose player holds the preceding race position wins.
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

            // Falls back to race position 1 only when no player has been stored by this search or
            // an earlier one.
            if (playerToCatchUp == null)
                playerToCatchUp = Map.getGlobalReference().GetPlayerAtRacePosition(1);
        }

        private float GetDistance(Map map)
        {
            if (playerToCatchUp == null)
                findPlayerAhead(map);

            // Positive while the target's Position is larger than the player's.
            return playerToCatchUp.Position - myPlayer.Position;
        }

    }
}
