/*
 * Simulates one racing snail: casting and receiving skills, pushing forward, pumping, defense
 * shakes, dexterity points and race statistics. Fire checks cast restrictions, dexterity, cooldown
 * and charges, then hands the skill to the Map, wraps a targeted delayed skill in a trap, or adds
 * a self-cast skill to the active list, where AddSkill lets it fight the skills already there.
 * StepTime drives the rest with the elapsed time dt: skill time effects, a push once the push
 * delay has passed (doPush turns forces into speed), speed and pump decay, dexterity refill, the
 * AI and statistics. Near the end of each step currentAttributes is rebuilt from
 * defaultAttributes, so skill changes to stats last only until then. DefaultAttributes and Map
 * must be set before Fire or StepTime is called, since both use them without null checks.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace AssemblyCSharp.Game
{
    public class Player
    {
        #region Debug
        /// <summary>
        /// When true, TryToBanana writes its hit and active-banana details to this player's log
        /// file.
        /// </summary>
        private bool debugmode = false;

        private bool totalPushForceDebug = false; // „TotalPushForce”-ra történő hibakereséshez
        private bool skillsDebug = false; //Skillek miatti hibakereséshez
        #endregion
        #region Attributes

        /// <summary>
        /// Shared by every Player; the constructor takes the next id from it, so ids count up from
        /// 1 until ResetPlayerID sets it back.
        /// </summary>
        private static int nextId = 1;
        /// <summary>
        /// Spendable pool that Fire compares against a skill's RequiredDexterityPoints; StepTime
        /// refills it at DexterityPointsReloadRate and keeps it between 0 and DexterityPointsMax.
        /// </summary>
        private float dexterityPoints = 100;
        private SnailAttribute defaultAttributes; // Alapból beállított statok
        private SnailAttribute currentAttributes; // Kiszámolt statok
        /// <summary>
        /// Multiplier on the whole CurrentSpeed result; 1 leaves speed unchanged and 0.5 halves it.
        /// </summary>
        private float slowDown = 1f;
        /// <summary>
        /// While false, CurrentSpeed reads as 0 whatever the stored speed and modifiers are; the
        /// stored currentSpeed itself is kept.
        /// </summary>
        private bool isCurrentSpeedValid = true;
        #endregion
        #region Position,SkillList,Id,Map

        private float position;
        /// <summary>
        /// Skills currently affecting this player, in the order they were added; expired ones stay
        /// here until doPush calls clearSkillList.
        /// </summary>
        private LinkedList<SkillBase> activeSkillList; //Amin éppen foglalkozik
        /// <summary>
        /// Cooldown state per skill code; codes are registered when DefaultAttributes is set, and
        /// Fire's cooldown loop only touches registered codes.
        /// </summary>
        private SkillStates skillStates = new SkillStates();
        private int id;
        private Map map;
        #endregion
        #region MyRegion
        /// <summary>
        /// Checked in AddSkill: an incoming ATTACK skill is expired and dropped when
        /// immuneToDebuffs is set, a DEFENSE skill when immuneToBuffs is set.
        /// </summary>
        private bool immuneToDebuffs = false, immuneToBuffs = false;

        /// <summary>
        /// When true, Pump does nothing; the decay in MitigatePump still runs.
        /// </summary>
        private bool ignorePumping = false;
        private bool cantUseBuff = false;
        private bool cantUseDebuff = false;
        /// <summary>
        /// When true, doPush keeps pumpedValue after a push instead of zeroing it.
        /// </summary>
        private bool preservePump = false;
        private bool lucky = false;
        /// <summary>
        /// When true, Defense expires the attack skill outright instead of calling its
        /// ExecuteOnDefense.
        /// </summary>
        private bool instantDefense = false;
        #endregion
        #region Statistics

        private AssemblyCSharp.DBObj.Statistics statistics;
        #endregion
        #region AI_Instance,IsStart,FaceForward

        private bool finishedTheRace = false;

        private SnailAI ai_Instance = null;
        /// <summary>
        /// Used only in AI arcade mode: the first push there still uses base force plus pump, after
        /// which this turns false and later pushes use the AI's ArcadeForceModifier.
        /// </summary>
        private bool isStart = true;
        private bool faceForward = true;
        #endregion
        #region ShakeHappened,ShakeCount

        /// <summary>
        /// Set by ApplyDefense and consumed by the next StepTime, so several ApplyDefense calls
        /// within one step count as a single shake.
        /// </summary>
        private bool shakeHappened = false;
        /// <summary>
        /// Shakes collected toward ShakesRequiredForDefense; reset to 0 each time Defense is
        /// called.
        /// </summary>
        private int shakeCount = 0;
        #endregion
        #region TimeSinceLastPush ,PushedValue

        /// <summary>
        /// Seconds since the last push; StepTime adds dt until it exceeds DelayBetweenPushes, and
        /// doPush zeroes it.
        /// </summary>
        private float timeSinceLastPush = 0f;
        /// <summary>
        /// Extra push force built up by Pump and decayed by MitigatePump; it is added to the push
        /// total and cleared after each push unless preservePump is set.
        /// </summary>
        private float pumpedValue = 0f;
        #endregion
        #region PushForce

        /// <summary>
        /// Force of the latest push, added to currentSpeed in doPush; skills and outside code can
        /// also write it through TotalPushForce.
        /// </summary>
        private float totalPushForce = 0f;
        /// <summary>
        /// When true, doPush neither zeroes totalPushForce nor adds base and pump force to it,
        /// leaving the value to whoever sets TotalPushForce; clamping at 0 and adding to speed
        /// still happen.
        /// </summary>
        private bool totalPushForceManually;
        /// <summary>
        /// When true, doPush does not add push force to currentSpeed and StepTime skips
        /// MitigateCurrentSpeed, so only direct writes change the raw speed.
        /// </summary>
        private bool currentSpeedManually;

        /// <summary>
        /// Force * (1 + Strength / 100) from the attributes as they stood at the latest push.
        /// </summary>
        private float basePushForce;
        private float pumpedPushForce;

        /// <summary>
        /// Last place reported by the Map; frozen once FinishedTheRace is set.
        /// </summary>
        private int racePosition = 1;
        #endregion
        #region Modifiers

        /// <summary>
        /// Raw speed, raised by pushes and lowered by MitigateCurrentSpeed; read through
        /// CurrentSpeed it is offset by flatSpeedModifier and scaled by slowDown.
        /// </summary>
        private float currentSpeed;
        private float flatSpeedModifier = 0f;
        #endregion
        #region Events

        /// <summary>
        /// Raised at the end of every doPush, after the new speed is applied and before the push
        /// timer and pump are reset.
        /// </summary>
        public event snailPushDelegate OnPush;

        public delegate void snailPushDelegate(Player p);

        /// <summary>
        /// Raised by AddSkill only for a skill still live after the immunity checks, the fights and
        /// its own start effect.
        /// </summary>
        public event skillAddedDelegate OnSkillAdded;

        public delegate void skillAddedDelegate(Player sender, SkillBase skill);

        /// <summary>
        /// Raised by ApplyDefense and forceDefense before the shake is processed.
        /// </summary>
        public event snailDefenseDelegate OnDefense;

        public delegate void snailDefenseDelegate(Player p);
        #endregion
        #region TimeSinceLastSprintUse
        /// <summary>
        /// Grows by dt in every StepTime; only outside code sets it back through the property.
        /// </summary>
        private float timeSinceLastSprintUse = 0f;
        #endregion
        private float timeBetweenTwoPump = 0f;
        private Color playerColor = Color.red;

        /// <summary>
        /// Takes the next id from the shared counter, stamps it on the statistics object and starts
        /// its race timing, so s must not be null.
        /// </summary>
        public Player(AssemblyCSharp.DBObj.Statistics s)
        {
            activeSkillList = new LinkedList<SkillBase>();
            id = nextId;
            nextId++;
            statistics = s;
            statistics.InGamePlayerId = id;
            statistics.RaceStart();
        }

                                               //********************************************************************************************************
                                               // Properties
                                               //****************************************      Default       ************************************************
        #region Properties
        public float CurrentSpeed
        {
            // Example: stored speed 4, flat modifier 1 and slowDown 0.5 read as (4 + 1) * 0.5 =
            // 2.5.
            get
            {
                // The invalid case returns before the negative-speed check, so no warning is
                // logged while speed is suppressed.
                if (!isCurrentSpeedValid)//egy kicsit trükkös megoldás, de rendesen megvalósítani fárasztóbb lenne, viszont jóval hultékonyabb
                {
                    return 0;
                }

                if (Debug._DEBUG.warnOnNegativeSpeed && ((currentSpeed + flatSpeedModifier) * slowDown) < 0)
                {
                    string _message = "player speed below zero! ";
                    _message += "flatMod:" + flatSpeedModifier.ToString() + "; ";
                    _message += "slow:" + slowDown.ToString();

                    Debug.LogInterface.Console.writeToConsole(_message, Debug.Severity.WARNING);
                }
                return (currentSpeed + flatSpeedModifier) * slowDown;
            }
            // The setter writes the raw speed only; the flat modifier and slow factor are applied
            // again on every read.
            set => currentSpeed = value;
        }
        public float FlatSpeedModifier
        {
            get
            {
                return flatSpeedModifier;
            }
            set
            {
                flatSpeedModifier = value;
            }
        }
        public float TotalPushForce
        {
            get => totalPushForce;
            set => totalPushForce = value;
        }
        public bool TotalPushForceManually
        {
            get => totalPushForceManually;
            set => totalPushForceManually = value;
        }
        public bool CurrentSpeedManually
        {
            get => currentSpeedManually;
            set => currentSpeedManually = value;
        }

        public float BasePushForce
        {
            get => basePushForce;
        }
        public float PumpedPushForce
        {
            get => pumpedPushForce;
        }
        public bool IsCurrentSpeedValid
        {
            get => isCurrentSpeedValid;
            set => isCurrentSpeedValid = value;
        }
        public float TimeSinceLastSprintUse
        {
            get => timeSinceLastSprintUse;
            set => timeSinceLastSprintUse = value;
        }
        public bool PreservePump
        {
            set => preservePump = value;
        }
        public float PumpedValue
        {
            get => pumpedValue;
            set => pumpedValue = value;
        }
        public bool Lucky
        {
            get => lucky;
            set => lucky = value;
        }
        public bool InstantDefense
        {
            get => instantDefense;
            set => instantDefense = value;
        }
        public bool IgnorePumping
        {
            set => ignorePumping = value;
        }

        /// <summary>
        /// While true, Fire silently ignores every DEFENSE skill; the debug flag only adds a
        /// console line for each change.
        /// </summary>
        public bool CantUseBuff
        {
            get
            {
                return cantUseBuff;
            }
            set
            {
                cantUseBuff = value;
                if (Debug._DEBUG.warnCantUseSkillChanges)
                {
                    if (value)
                    {
                        Debug.LogInterface.Console.writeToConsole("Player" + id.ToString() + ": CantUseBuff turned on!", Debug.Severity.WARNING);
                    }
                    else
                    {
                        Debug.LogInterface.Console.writeToConsole("Player" + id.ToString() + ": CantUseBuff turned off!", Debug.Severity.WARNING);
                    }
                }
            }
        }
        /// <summary>
        /// Works like CantUseBuff but makes Fire ignore ATTACK skills.
        /// </summary>
        public bool CantUseDebuff
        {
            get => cantUseDebuff;
            set
            {
                cantUseDebuff = value;
                if (Debug._DEBUG.warnCantUseSkillChanges)
                {
                    if (value)
                    {
                        Debug.LogInterface.Console.writeToConsole("Player" + id.ToString() + ": CantUseDebuff turned on!", Debug.Severity.WARNING);
                    }
                    else
                    {
                        Debug.LogInterface.Console.writeToConsole("Player" + id.ToString() + ": CantUseDebuff turned off!", Debug.Severity.WARNING);
                    }
                }
            }
        }
        public float SlowDown
        {
            get => slowDown;
            set => slowDown = value;
        }// Slow skill miatt kell.

        public bool ImmuneToBuffs { get => immuneToBuffs; set => immuneToBuffs = value; }
        public bool ImmuneToDebuffs { get => immuneToDebuffs; set => immuneToDebuffs = value; }
        public SnailAI AI_Instance { get => ai_Instance; set => ai_Instance = value; }
        public Map Map { get => map; set => map = value; }
        public LinkedList<SkillBase> SkillList { get => activeSkillList; }
        /// <summary>
        /// Setting this replaces currentAttributes with a clone and registers every skill code of
        /// the new set in SkillStates with 0, so it must happen before Fire, initCoolDownList or
        /// StepTime.
        /// </summary>
        public SnailAttribute DefaultAttributes
        {
            get => defaultAttributes; set
            {
                defaultAttributes = value;
                currentAttributes = defaultAttributes.Clone();
                if (Debug._DEBUG.logPlayerAttributesOnSet)
                {
                    string _message = $"Player{id} created with the following attributes:";
                    Debug.LogInterface.Console.writeToConsole(_message, Debug.Severity.NONE, Color.green);

                    Debug.LogInterface.Console.writeToConsole($"Speed={defaultAttributes.Speed}", Debug.Severity.NONE, Color.green);
                    Debug.LogInterface.Console.writeToConsole($"Dexterity={defaultAttributes.Dexterity}", Debug.Severity.NONE, Color.green);
                    Debug.LogInterface.Console.writeToConsole($"Strength={defaultAttributes.Strength}", Debug.Severity.NONE, Color.green);
                }
                foreach (KeyValuePair<int, SkillBase> item in value.SkillList)
                {
                    SkillStates.addSkill(item.Key, 0);
                }
            }
        }
        public SnailAttribute CurrentAttributes
        {
            get => currentAttributes; set => currentAttributes = value;
        }
        /// <summary>
        /// Cooldowns per skill code, as held by SkillStates.
        /// </summary>
        public Dictionary<int, float> CoolDownList => skillStates.ActualCooldowns;
        public float Position
        {
            get => position;
            set => position = value;
        }
        public int Id => id;
        public float DexterityPoints { get => dexterityPoints; set => dexterityPoints = value; }
        public AssemblyCSharp.DBObj.Statistics Statistics => statistics;
        public bool FinishedTheRace { get => finishedTheRace; set => finishedTheRace = value; }
        public SkillStates SkillStates => skillStates;
        public Color PlayerColor { get => playerColor; set => playerColor = value; }
        public bool FaceForward { get => faceForward; set => faceForward = value; }
        #endregion

        //********************************************************************************************************
        // Methods
        //****************************************        Static           ***********************************
        #region Methods
        public static void ResetPlayerID()
        {
            // Call before creating the players of a new race so their ids start again at 1.
            nextId = 1;
        }

        //****************************************        Public           ***********************************
        /// <summary>
        /// Kastolja a skillt, ha lehet és átadja a mapnak
        /// </summary>
        /// <param name="skillCode">A kastolandó skill kódja</param>
        /// <param name="target">A skill céljátóla függ hatásos-e mindenkire, csak magára, vagy csak ellenségekre<br></br>0 - csak ellenségek	1 - csak saját magasra	2 - mindenkire hatásos	3 - saját magát kivéve mindenkire hatásos</param>
        public void Fire(int skillCode, int target = 0)
        {
            // Casts a skill from this player's default set only if CantUseBuff or CantUseDebuff
            // does not block its type, dexterity points cover its requirement, its code is off
            // cooldown and its charge is -1 (unlimited) or above 0. A successful cast then spends
            // one charge, starts cooldowns and records statistics; a failed check returns with no
            // effect.
            var newSkill = defaultAttributes.GetSkill(skillCode);
            if ((cantUseBuff && newSkill.Type == SkillType.DEFENSE) || (cantUseDebuff && newSkill.Type == SkillType.ATTACK))
            {
                return;
            }
            // Parameters come from currentAttributes, so stat changes made by active skills during
            // this step carry into the cast skill.
            newSkill.setParameters(currentAttributes);
            newSkill.CastingPlayerId = id;

            var successfulSkillCast = false;

            //Ha nem esik ki dex szint miatt
            if (newSkill.RequiredDexterityPoints <= dexterityPoints && !skillStates.IsSkillOnCoolDown(skillCode))
            {
                if (newSkill.SkillCharge == -1 || newSkill.SkillCharge > 0)
                { //Amennyiben infi vagy még nem ürült ki a töltésben.
                    #region Cast
                    // For skills aimed at others: broadcast ones go to the Map for everyone,
                    // targeted instant ones go with the target, and targeted delayed ones are
                    // wrapped in a trap; each counts as success only if the Map accepts it.
                    if (newSkill.CanCastOther)
                    {
                        if (newSkill.CanBroadcast)
                        {
                            if (!newSkill.Instant)
                            {
                                if (map.Publish(newSkill, id))
                                {
                                    successfulSkillCast = true;
                                }
                            }
                            else
                            {
                                if (map.PublishInstant(newSkill, id))
                                {
                                    successfulSkillCast = true;
                                }
                            }
                        }
                        else
                        {
                            if (newSkill.Instant)
                            {
                                if (map.PublishInstant(newSkill, id, target))
                                {
                                    successfulSkillCast = true;
                                }
                            }
                            else
                            {
                                // The skill decoded from code 90 at level 1 is used only if it is
                                // a GeneralTrap; it carries the real skill's code, level, target
                                // and this player as caster, and the real skill object itself is
                                // not published. If the decoded skill is not a GeneralTrap,
                                // nothing is published and this branch is no success.
                                if (AssemblyCSharp.Reference.SkillCode.Decode(90, 1).createCopy() is GeneralTrap newSkillAsTrap)
                                {
                                    newSkillAsTrap.TrapSkillCode = newSkill.SkillCode;
                                    newSkillAsTrap.TrapTarget = target;
                                    newSkillAsTrap.TrapLevel = newSkill.Level;
                                    newSkillAsTrap.CastingPlayer = this;
                                    newSkillAsTrap.CastingPlayerId = Id;

                                    if (map.Publish(newSkillAsTrap, id, target))
                                    {
                                        successfulSkillCast = true;
                                    }
                                }

                            }
                        }
                    }
                    // Self-casting counts as success on its own, even when the Map refused the
                    // other-cast part; the skill may still expire in AddSkill's immunity checks or
                    // fights.
                    if (newSkill.CanCastSelf)
                    {
                        AddSkill(newSkill);
                        successfulSkillCast = true;
                    }
                    #endregion
                    // Charges are spent only after a successful cast with a finite charge: both
                    // the in-memory charge in the default skill set and the saved charge of this
                    // player's snail, found through the race settings.
                    if (successfulSkillCast && newSkill.SkillCharge != -1)
                    {
                        foreach (var skill in this.defaultAttributes.SkillList)
                        {
                            if (skill.Key == newSkill.SkillCode)
                            {
                                --skill.Value.SkillCharge;
                                // Enumerable.First throws InvalidOperationException if no entry in
                                // SnailWithPlayerList has this player as IngamePlayer.
                                var savedSkills = AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(System.Linq.Enumerable.First(RaceSettings.getRaceSettingsInstance().SnailWithPlayerList, s => s.IngamePlayer == this).SnailObject.Name); // the saved charges of this player's own snail
                                foreach (var savedSkill in savedSkills)
                                {
                                    if (savedSkill.SkillCode == skillCode)
                                    {
                                        --savedSkill.SkillCharge;
                                        savedSkill.save(true);
                                    }
                                }
                            }
                        }
                    }

                    // Cooldowns are scaled by (100 - Dexterity) / 100, so higher dexterity
                    // shortens them.
                    var dexModifier = (100 - CurrentAttributes.Dexterity) / 100;

                    //Kooldowns
                    if (successfulSkillCast)
                    {
                        // Every registered code gets a cooldown: the cast skill its own Cooldown
                        // and all others GlobalCooldown, both scaled by dexModifier. Nothing is
                        // set if the skill has already expired, for example after losing a fight
                        // in AddSkill.
                        foreach (var key in skillStates.SkillCodes)
                        {
                            //ha mégsem érvényes a skill, esetleg nem hozott semmit
                            if (!newSkill.IsExpired())
                            {
                                if (key == newSkill.SkillCode)
                                {
                                    skillStates.setCooldown(key, newSkill.Cooldown * dexModifier);
                                }
                                else
                                {
                                    skillStates.setCooldown(key, newSkill.GlobalCooldown * dexModifier);
                                }
                            }
                        }
                        // Recorded only when the cast succeeded.
                        statistics.SkillUsed(newSkill);
                    }
                }
            }
        }

        /// <summary>
        /// Kastolja a skillt, ha lehet és átadja a mapnak (csapda nélküli célzott kastolással)
        /// </summary>
        /// <param name="skillCode">A kastolandó skill kódja</param>
        /// <param name="target">A skill célja</param>
        public void FireOld(int skillCode, int target = 0)
        {
            // Same checks as Fire, but a finite charge is spent before publishing, whether or not
            // the cast then succeeds, and a targeted delayed skill goes straight to Map.Publish
            // with the target instead of inside a trap.
            var newSkill = defaultAttributes.GetSkill(skillCode);
            if ((cantUseBuff && newSkill.Type == SkillType.DEFENSE) || (cantUseDebuff && newSkill.Type == SkillType.ATTACK))
            {
                return;
            }
            newSkill.setParameters(currentAttributes);
            newSkill.CastingPlayerId = id;

            var successfulSkillCast = false;

            if (newSkill.RequiredDexterityPoints <= dexterityPoints && !skillStates.IsSkillOnCoolDown(skillCode))
            {
                UnityEngine.Debug.Log(newSkill.SkillCharge.ToString());
                if (newSkill.SkillCharge == -1 || newSkill.SkillCharge > 0)
                {
                    if (newSkill.SkillCharge != -1)
                    {
                        foreach (var skill in this.defaultAttributes.SkillList)
                        {
                            if (skill.Key == newSkill.SkillCode)
                            {
                                --skill.Value.SkillCharge;
                                var savedSkills = AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(System.Linq.Enumerable.First(RaceSettings.getRaceSettingsInstance().SnailWithPlayerList, s => s.IngamePlayer == this).SnailObject.Name); // the saved charges of this player's own snail
                                foreach (var savedSkill in savedSkills)
                                {
                                    if (savedSkill.SkillCode == skillCode)
                                    {
                                        --savedSkill.SkillCharge;
                                        savedSkill.save(true);
                                    }
                                }
                            }
                        }
                    }
                    if (newSkill.CanCastOther)
                    {
                        if (newSkill.CanBroadcast)
                        {
                            if (!newSkill.Instant)
                            {
                                successfulSkillCast = map.Publish(newSkill, id) || successfulSkillCast;
                            }
                            else
                            {
                                successfulSkillCast = map.PublishInstant(newSkill, id) || successfulSkillCast;
                            }
                        }
                        else if (!newSkill.Instant)
                        {
                            successfulSkillCast = map.Publish(newSkill, id, target) || successfulSkillCast;
                        }
                        else
                        {
                            successfulSkillCast = map.PublishInstant(newSkill, id, target) || successfulSkillCast;
                        }
                    }
                    if (newSkill.CanCastSelf)
                    {
                        AddSkill(newSkill);
                        successfulSkillCast = true;
                    }

                    var dexModifier = (100 - CurrentAttributes.Dexterity) / 100;

                    if (successfulSkillCast)
                    {
                        foreach (var key in skillStates.SkillCodes)
                        {
                            if (newSkill.IsExpired())
                            {
                                continue;
                            }
                            var cooldown = key == newSkill.SkillCode ? newSkill.Cooldown : newSkill.GlobalCooldown;
                            skillStates.setCooldown(key, cooldown * dexModifier);
                        }
                    }
                    // Unlike in Fire, the use is recorded here even when no publish succeeded and
                    // nothing was self-cast.
                    statistics.SkillUsed(newSkill);
                }
            }
        }


        /// <summary>
        /// A Skillt aktiválja a triggerből vezérelve
        /// </summary>
        ///<param name="skillCode">Triggerben elhelyezett skillCode </param>
        /// <param name="_player">Melyik játékostól származik a trigger</param>
        /// <param name="target">A skill céljátóla függ hatásos-e mindenkre, csak magára, vagy csak ellenségekre<br></br>0 - csak ellenségek	1 - csak saját magasra	2 - mindenkire hatásos	3 - saját magát kivéve mindenkire hatásos</param>
        /// <param name="skillLevel">A skill szintje</param>
        public void FireTrap(int skillCode, Player _player, float _position, int target = 0, int skillLevel = 1)
        {
            // Builds a fresh skill from code and level and publishes it as a trap at _position;
            // stats and caster id come from _player, the trap's owner, while only this player's
            // Map is used. No cooldown, charge, dexterity or restriction checks apply.
            var trapSkill = AssemblyCSharp.Reference.SkillCode.Decode(skillCode, skillLevel).createCopy();
            trapSkill.setParameters(_player.currentAttributes);
            trapSkill.CastingPlayerId = _player.id;
            map.PublishTrap(trapSkill, _player.id, target, _position);
        }
        /// <summary>
        /// Kastolja a skillt, ha lehet és átadja a mapnak. Az eredeti caster sose lesz a tulajdonosa
        /// </summary>
        /// <param name="skillCode">A kastolandó skill kódja</param>
        /// <param name="target">A skill céljátóla függ hatásos-e mindenkire, csak magára, vagy csak ellenségekre<br></br>0 - csak ellenségek	1 - csak saját magasra	2 - mindenkire hatásos	3 - saját magát kivéve mindenkire hatásos</param>
        public void FireReflect(int skillCode, int target = 0, int skillLevel = 1)
        {
            UnityEngine.Debug.Log($"newSkill elott. Skillcode: {skillCode}; SkillLevel: {skillLevel}");
            // Casts a fresh copy of the given code and level with this player as caster and with
            // its stats; nothing is checked or spent. Only the other-cast path exists here: a
            // self-castable skill is not added to this player, and the Map's publish results are
            // ignored.
            var newSkill = AssemblyCSharp.Reference.SkillCode.Decode(skillCode, skillLevel).createCopy();

            UnityEngine.Debug.Log($"newSkill utan");

            newSkill.setParameters(currentAttributes);

            newSkill.CastingPlayerId = id;

            if (newSkill.CanCastOther)
            {
                if (newSkill.CanBroadcast)
                {
                    if (!newSkill.Instant)
                    {
                        map.Publish(newSkill, id);
                    }
                    else
                    {
                        map.PublishInstant(newSkill, id);
                    }
                }
                else
                {
                    if (!newSkill.Instant)
                    {
                        if (AssemblyCSharp.Reference.SkillCode.Decode(90, 1).createCopy() is GeneralTrap newSkillAsTrap)
                        {
                            newSkillAsTrap.TrapSkillCode = newSkill.SkillCode;
                            newSkillAsTrap.TrapTarget = target;
                            newSkillAsTrap.TrapLevel = newSkill.Level;
                            newSkillAsTrap.CastingPlayer = this;
                            newSkillAsTrap.CastingPlayerId = Id;
                            map.Publish(newSkillAsTrap, id, target);
                        }
                    }
                    else
                    {
                        map.PublishInstant(newSkill, id, target);
                    }

                }
            }
        }

        /// <summary>
        /// Advances this player by dt seconds. Order matters: skill time effects run before the
        /// push check, dexterity and pump are updated before the AI acts, attributes are rebuilt
        /// near the end so the next step starts from defaults, and statistics come last.
        /// </summary>
        public void StepTime(float dt)
        {
            // The active list must not change while this loop runs, since modifying a LinkedList
            // during foreach throws InvalidOperationException; expired skills are skipped here,
            // not removed.
            foreach (SkillBase item in activeSkillList)
            {
                if (!item.IsExpired())
                {
                    item.ExecuteTime(this, dt);
                }
            }
            if (totalPushForceDebug)
            {
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "", Debug.Severity.DEBUG);
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "TotalPushForce: " + totalPushForce, Debug.Severity.DEBUG);
            }
            if (totalPushForceDebug)
            {
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "TotalPushForce: " + totalPushForce, Debug.Severity.DEBUG);
            }
            // The comparison is strict, so the push happens on the first step after the built-up
            // time exceeds the delay; on that step the timer is not advanced and speed does not
            // decay.
            if (timeSinceLastPush > CurrentAttributes.DelayBetweenPushes) //kitolás
            {
                doPush();
            }
            else
            {
                if (!currentSpeedManually)
                {
                    MitigateCurrentSpeed(dt);
                }
                timeSinceLastPush += dt;
            }

            // At most one shake is counted per step.
            if (shakeHappened)
            {
                EvaluateDefenseCondition();
            }

            //Skill töltöttség nő
            skillStates.StepTime(dt);

            // Example: a reload rate of 10 per second and dt 0.1 add 1 point, and the result is
            // then clamped to 0 through DexterityPointsMax.
            dexterityPoints += currentAttributes.DexterityPointsReloadRate * dt;
            if (dexterityPoints > currentAttributes.DexterityPointsMax)
            {
                dexterityPoints = currentAttributes.DexterityPointsMax;
            }
            if (dexterityPoints < 0)
            {
                dexterityPoints = 0;
            }
            MitigatePump(dt);
            // AI exceptions are logged if enabled and swallowed unless DONT_SUPPRESS_EXCEPTIONS is
            // set, so a failing AI does not stop the rest of the step.
            if (ai_Instance != null)
            {
                try
                {
                    ai_Instance.executeAI(this, map, dt);
                }
                catch (Exception ex)
                {
                    if (Debug._DEBUG.logAIExceptions)
                    {
                        Debug.LogInterface.Console.writeToConsole(ex.Message, Debug.Severity.ERROR);
                    }
                    if (Debug._DEBUG.DONT_SUPPRESS_EXCEPTIONS)
                    {
                        throw ex;
                    }
                }
            }

            // Taken from Speed before the reset, so Speed changes that skills made during this
            // step shape the next push delay.
            var slowModifier = (100 - CurrentAttributes.Speed) / 100;

            if (skillsDebug)
            {
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Visszaállítás elött Speed: " + (CurrentAttributes.Speed).ToString(), Debug.Severity.DEBUG);
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Visszaállítás elött Strength: " + (CurrentAttributes.Strength).ToString(), Debug.Severity.DEBUG);
            }



            // Rebuilding from defaults discards every change made to currentAttributes during this
            // step, so a stat effect that should last has to be applied again on each step.
            currentAttributes = defaultAttributes.Clone();
            // Only the fresh clone's delay is scaled; the default attributes keep their own value.
            currentAttributes.DelayBetweenPushes *= slowModifier;
            if (skillsDebug)
            {
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Visszaállítás után Speed: " + CurrentAttributes.Speed.ToString(), Debug.Severity.DEBUG);
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Visszaállítás után Strength: " + CurrentAttributes.Strength.ToString(), Debug.Severity.DEBUG);
            }

            timeSinceLastSprintUse += dt;
            statistics.TimePassed(dt, this); // after the skills' jumps (Rocket, Teleport, Bomb, Lasso), so a snail they take over the line gets its place
        }

        /// <summary>
        /// Empty body: calling it has no effect.
        /// </summary>
        public void StepTimeToRace(float dt)
        {
        }
        /// <summary>
        /// Hozzáadja a skillt az aktív skillek listájához. Ha azonnal érvényessé válik, akkor rögtön végrehajtja hatását
        /// </summary>
        /// <param name="skill">A hozzáadandó skill</param>


        public void AddSkill(SkillBase skill)
        {
            // Only logs a warning for this code; the skill is still processed like any other.
            if (skill.SkillCode == 666)
            {
                Debug.LogInterface.Console.writeToConsole("Skill666 added to player!", Debug.Severity.WARNING);
            }

            // Immune skills are expired and dropped before joining the list, so they never fight,
            // run their start effect or raise OnSkillAdded.
            if (skill.Type == SkillType.ATTACK && immuneToDebuffs)
            {
                skill.Expire();
                Debug.LogInterface.Console.writeToConsole("Player" + id.ToString() + ".AddSkill() - Immune to: " + skill.GetType().ToString(), Debug.Severity.WARNING);
                return;
            }
            else if (skill.Type == SkillType.DEFENSE && immuneToBuffs)
            {
                skill.Expire();
                return;
            }
            // Added before the fights, so the new skill stays in the list even if it loses, until
            // clearSkillList removes it.
            activeSkillList.AddLast(skill);


            // The new skill fights each earlier live skill in insertion order and stops at the
            // first fight that expires it.
            foreach (SkillBase item in activeSkillList)
            {
                if (item.IsExpired() || item == skill)
                {
                    continue;
                }
                item.Fight(skill);
                // Fight results count in statistics only for skills this player cast itself.
                if (skill.CastingPlayerId == id)
                {
                    if (!skill.IsExpired())
                    {
                        statistics.SkillFightWon(skill, item);
                    }
                    else
                    {
                        statistics.SkillFightLost(skill, item);
                    }
                }
                if (skill.IsExpired())
                {
                    break;
                }

            }

            // Only a surviving skill runs its start effect, and the event is raised after that
            // effect.
            if (!skill.IsExpired())
            {
                skill.ExecuteOnStart(this);
            }
            if (OnSkillAdded != null && !skill.IsExpired())
            {
                OnSkillAdded.Invoke(this, skill);
            }
        }

        /// <summary>
        /// Visszahozza a utoljára számolt versenyhelyezést
        /// </summary>
        public int GetRacePosition()
        {
            // Once FinishedTheRace is set, the cached place is returned instead of asking the Map,
            // so the finishing place is kept.
            if (!finishedTheRace)
            {
                racePosition = map.GetPlayerRacePosition(id);
            }
            return racePosition;
        }

        /// <summary>
        /// Defenzíven rázza a csigát
        /// </summary>
        public void ApplyDefense()
        {
            if (OnDefense != null)
            {
                OnDefense.Invoke(this);
            }
            // Only flags the shake; the next StepTime counts it.
            shakeHappened = true;
        }

        /// <summary>
        /// Pumpálja a csigát
        /// </summary>
        public void Pump()
        {
            if (!ignorePumping)
            {
                // Each pump closes a fixed share of the gap to PumpMaximiumValue: maximum 10 and
                // increment 0.5 give 5, then 7.5, then 8.75, never passing the maximum while the
                // increment stays between 0 and 1.
                pumpedValue += (currentAttributes.PumpMaximiumValue - pumpedValue) * CurrentAttributes.PumpIncrementValue;
            }
        }

        /// <summary>
        /// Pumpálás idejét resetre/0-ra álítja
        /// </summary>
        public void ResetPumpTime()
        {
            timeBetweenTwoPump = 0;
        }

        /// <summary>
        /// Puts the same cooldown on every skill code in the default set, locking them all at once.
        /// </summary>
        public void initCoolDownList(float coolDown)
        {
            foreach (int skillType in defaultAttributes.SkillList.Keys)
            {
                skillStates.setCooldown(skillType, coolDown);
            }
        }

        public void TryToBanana(Vector2 co)
        {
            // Does nothing unless the Map returns a banana for these coordinates; the counting
            // loop below only feeds the debug log.
            SkillBase banana = map.GetBananaFromList(co);

            if (banana != null)
            {
                if (debugmode)
                {
                    Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "Player" + id + ": Ezt a skillt banánoztam össze: " + banana.ToString(), Debug.Severity.DEBUG);
                }
                int num = 0;
                foreach (Banana b in map.BananaList)
                {
                    if (!b.IsExpired()) num++;
                }

                if (debugmode)
                {
                    Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "A listában az aktív banánok száma: " + num.ToString(), Debug.Severity.DEBUG);
                }
                // The banana goes through AddSkill like any other incoming skill, including the
                // immunity checks and fights.
                AddSkill(banana);
            }
            if (debugmode)
            {
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "Béna voltam mellé lőttem", Debug.Severity.DEBUG);
            }
        }
        //Expire-olja a skilllistában található összes skillt
        public void expireAllSkills()
        {
            // Expired skills stay in the list until the next push clears them.
            foreach (SkillBase skillBase in activeSkillList)
            {
                skillBase.Expire();
            }
        }

        /// <summary>
        /// Forszírozottan végrehajt egy lökést
        /// </summary>
        public void forcePush()
        {
            // Pushes at once regardless of the push timer, which restarts from 0 afterwards, so
            // the next regular push waits a full DelayBetweenPushes.
            doPush();
        }
        /// <summary>
        /// Forszírozottan  indít egy defensívát
        /// </summary>
        public void forceDefense()
        {
            if (OnDefense != null)
            {
                OnDefense.Invoke(this);
            }
            // Counts one shake rather than forcing a defense: Defense runs only if the count
            // reaches ShakesRequiredForDefense, and a pending shakeHappened flag is cleared as
            // well.
            EvaluateDefenseCondition();
        }

        /// <summary>
        /// Az aktív skillek lökéskori hatását végrehajtja
        /// </summary>
        private void ApplySkills()
        {
            // Called by doPush before the force is computed, so push effects can change stats and
            // push force in time for this push.
            foreach (SkillBase item in activeSkillList)
            {
                if (!item.IsExpired())
                {
                    item.ExecuteOnPush(this);
                }
            }
        }

        /// <summary>
        /// A pillanatnyi sebességet fokozatosan nullára redukálja
        /// </summary>
        /// <param name="dt">Hány másodperc elméletileg ha folyamatos a frissítésidőköz</param>
        private void MitigateCurrentSpeed(float dt)
        {
            // Decay grows with speed: the drop per second is 5 raised to (1 + speed / SpeedMax) *
            // SpeedMitigationModifier. With a modifier of 1, a stopped snail would lose 5 per
            // second and one at SpeedMax 25 per second; the result is clamped at 0.
            float loweringFactor = 1.0f + currentSpeed / CurrentAttributes.SpeedMax;
            loweringFactor *= currentAttributes.SpeedMitigationModifier;
            loweringFactor = Mathf.Pow(5f, loweringFactor);
            currentSpeed -= loweringFactor * dt;

            if (currentSpeed < 0)
            {
                currentSpeed = 0;
            }
        }
        /// <summary>
        /// A pillanatnyi pumpálást nullára redukálja
        /// </summary>
        /// <param name="dt">Hány másodperc elméletileg ha folyamatos a frissítésidőköz</param>
        private void MitigatePump(float dt)
        {
            // Linear decay: a modifier of 2 and dt 0.5 remove 1, clamped at 0.
            pumpedValue -= CurrentAttributes.PumpMitigationModifier * dt;
            if (pumpedValue < 0)
            {
                pumpedValue = 0;
            }
        }

        /// <summary>
        /// Kiértékeli, hogy a tárolt rázások száma megfelel-e a szükséges rázás számának a defenzívához<br></br>
        /// Amennyiben igen, meghívja a Defense() metódust
        /// </summary>
        private void EvaluateDefenseCondition()
        {
            shakeCount++;
            // Example with 3 required shakes: the third counted shake calls Defense and resets the
            // count.
            if (shakeCount >= currentAttributes.ShakesRequiredForDefense)
            {
                Defense();
                shakeCount = 0;
            }
            shakeHappened = false;
        }
        /// <summary>
        /// Ha van aktív támadó skill, akkor a legelsőre (a listába beszúrás sorrendje alapján) védekezik
        /// </summary>
        private void Defense()
        {
            // Handles at most one attack skill per call: the earliest added live ATTACK skill.
            foreach (SkillBase skillBase in SkillList)
            {
                if (!skillBase.IsExpired() && skillBase.Type == SkillType.ATTACK)
                {
                    if (instantDefense)
                    {
                        skillBase.Expire();
                    }
                    else
                    {
                        skillBase.ExecuteOnDefense(this);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Azokat a skilleket eltávolítja a listából, amiket lefutott
        /// </summary>
        private void clearSkillList()
        {
            // Expired skills are collected first and removed afterwards, because removing from a
            // LinkedList during foreach throws InvalidOperationException.
            List<SkillBase> helperList = new List<SkillBase>();
            foreach (SkillBase skillBase in SkillList)
            {
                if (skillBase.IsExpired())
                {
                    helperList.Add(skillBase);
                }
            }
            foreach (SkillBase skillBase in helperList.ToArray())
            {
                SkillList.Remove(skillBase);
            }
        }
        /// <summary>
        /// Az összes pillanatnyi erőhatást beleteszi a totalPushForce nevű változóba
        /// </summary>
        private void doPush()
        {
            // The total starts from 0 on each push unless it is set manually.
            if (!totalPushForceManually)
            {
                totalPushForce = 0f;
            }

            if (skillsDebug)
            {
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Skillek elött Speed: " + CurrentAttributes.Speed, Debug.Severity.DEBUG);
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Skillek elött Strength: " + CurrentAttributes.Strength, Debug.Severity.DEBUG);
            }
            // Skills run before the base force is computed, so their Force or Strength changes and
            // anything they put into TotalPushForce count in this push.
            ApplySkills();
            if (skillsDebug)
            {
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Skillek után Speed: " + CurrentAttributes.Speed, Debug.Severity.DEBUG);
                Debug.LogInterface.Log.logToFile($"Player{Id}", $"Player{Id}: Skillek után Strength: " + CurrentAttributes.Strength, Debug.Severity.DEBUG);
            }

            if (totalPushForceDebug)
            {
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "", Debug.Severity.DEBUG);
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "TotalPushForce: " + totalPushForce, Debug.Severity.DEBUG);
            }

            basePushForce = CurrentAttributes.Force * (1 + currentAttributes.Strength / 100);

            if (totalPushForceDebug)
            {
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "BasePushForce: " + basePushForce, Debug.Severity.DEBUG);
            }

            pumpedPushForce = pumpedValue;

            if (totalPushForceDebug)
            {
                Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "PumpedPushForce: " + pumpedPushForce, Debug.Severity.DEBUG);
            }


            if (!totalPushForceManually)
            {
                // Players without AI, and AI not in arcade mode, add base plus pump force; an
                // arcade AI does so only on its first push.
                if (AI_Instance == null || !AI_Instance.ActArcadeMode)
                {
                    //Kiszámoljuk a pillanatnyi erőt a bázis erő+tickPump%-ából
                    totalPushForce += basePushForce + pumpedValue;
                }
                else if (isStart)
                {
                    totalPushForce += basePushForce + pumpedValue;
                    isStart = false;
                }
                else
                {
                    totalPushForce += ai_Instance.ArcadeForceModifier;
                }
            }

            // Negative totals are clamped so that a push never lowers speed.
            if (totalPushForce < 0)
            {
                if (totalPushForceDebug)
                {
                    Debug.LogInterface.Log.logToFile("Player" + id.ToString(), " Ha kisebb  mint 0 TotalPushForce: " + totalPushForce, Debug.Severity.DEBUG);
                }
                totalPushForce = 0;
                if (totalPushForceDebug)
                {
                    Debug.LogInterface.Log.logToFile("Player" + id.ToString(), "Kinullázzuk TotalPushForce: " + totalPushForce, Debug.Severity.DEBUG);
                }
            }

            if (!currentSpeedManually)
            {
                currentSpeed += totalPushForce;
            }

            if (OnPush != null)
            {
                OnPush.Invoke(this);
            }

            timeSinceLastPush = 0f;

            if (!preservePump)
            {
                pumpedValue = 0;
            }

            // Clearing comes last so that skills expired during this push are removed too.
            clearSkillList();
        }
        #endregion
    }
}
