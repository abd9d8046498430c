/*
 * Decides each frame what a computer-controlled racer does. executeAI runs three stages in order.
 * An arcade stage derives a speed modifier from the first player without an AI instance. A defense
 * stage presses defense after a delayed reaction while STALK skills are active on this player. An
 * offense stage picks a skill by weighted chance and a target by mentality. A defense press ends
 * the frame before offense runs. The Player events wired in subscribePlayer set the flags these
 * stages read, and pushHappened re-arms the arcade stage and turns defense losses into a new
 * pumping value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using static AssemblyCSharp.Debug.LogInterface;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Keeps timers, counters and flags between executeAI calls, so each instance carries the
    /// defense and pumping state of the one player it drives.
    /// </summary>
    public class SnailAI
    {
        /// <summary>
        /// One offense candidate: the skill's key in the player's SkillList, the skill itself, and
        /// the weight copied from skillusePreference at that skill's position in the list.
        /// </summary>
        private struct SkillAndPreferencies{
            public int tempAttackSkillCode;
            public SkillBase tempAttackCurrentSkill;
			public int skillusePreference;
        }

        /// <summary>
        /// Debug logging fires only when the acting player's Id equals this value and the matching
        /// flag below is on.
        /// </summary>
        private int playerID = 1;
        /// <summary>
        /// Logging switches for the defense, offense and pump paths; all turns the other three on
        /// in the constructor.
        /// </summary>
        private bool defense;
        private bool offense;
        private bool pump;
        private bool all;

        private float timeToRaceAI = 0f;


        /// <summary>
        /// Key of the skill chosen for this offense pass, written by chooseSkillToAttack and read
        /// by attackSelectedPlayer.
        /// </summary>
        private int usedSkill;
        private bool shouldIAttack = false;
        private int target = 0;
        /// <summary>
        /// Most skills a target's field may hold; the offense loop re-rolls a target whose field
        /// holds more, up to ten tries.
        /// </summary>
        private int amountOfSkillOnField = 3;

        /// <summary>
        /// Length of skillusePreference as built by the constructor; offense indexes that array by
        /// each skill's position in SkillList, so it needs an entry for every skill in that list.
        /// </summary>
        private int amountOfSkills = 4;

        private Mentality myMentality;
        private int[] skillusePreference;
        /// <summary>
        /// Percentage weights for target choice; only the first two are read, as cumulative band
        /// edges, and every roll above their sum falls in the third band.
        /// </summary>
        private int[] selectTargetPreference;
        /// <summary>
        /// Start delay counted in frame time: executeAI subtracts dt until it reaches zero, and
        /// nothing in this class raises it again, so after that the stages run on every call unless
        /// TimeToWait is reassigned.
        /// </summary>
        private float timeToWait = 0f;

        #region stat
            /// <summary>
            /// Range from which pushHappened draws the pump value before the defense loss and
            /// inversion; with these defaults and no loss, the stored pumpingPiece ends between 0.1
            /// and 0.2.
            /// </summary>
            private float pumpingMin = 5f;
            private float pumpingMax = 10f;
            private float pumpingPiece;
            private float pumpingCounter = 0;
            /// <summary>
            /// Percentage points of pump loss gathered by defense presses since the last push, each
            /// press adding lostPumpByDefensePercent; pushHappened applies it and then resets it to
            /// zero.
            /// </summary>
            private float lostPumpByDefense = 0;
            private float lostPumpByDefensePercent;
            private bool isFirstDefense;
            private bool amIOnDefenseMode = false;

            /// <summary>
            /// Delay before the first defense press against new STALK skills, drawn from the
            /// min/max range below; reakcionTimeCurrent accumulates frame time toward it.
            /// </summary>
            private float reakcionTime;
            private float reakcionTimeCurrent = 0;
            private float reakcionTimeMin;
            private float reakcionTimeMax;

            /// <summary>
            /// Interval between repeat defense presses while defensecontinue is set. The 5 here and
            /// in the constructor is used as is, while values given through the property are
            /// divided by 1000.
            /// </summary>
            private float reakcionTimeMeanwhileDefense = 5f;
            private float reakcionTimeMeanwhileDefenseCounter = 0;
            /// <summary>
            /// Set by the first reaction press and cleared once no STALK skill is active; while it
            /// is set, presses repeat on the reakcionTimeMeanwhileDefense interval instead of
            /// waiting for a new reaction time.
            /// </summary>
            private bool defensecontinue = false;

            /// <summary>
            /// Stage switches read by executeAI: the arcade, defense and offense stages each run
            /// only when their flag is on.
            /// </summary>
            private bool actDefense;
            private bool actOffense;
            private bool actArcadeMode;
            /// <summary>
            /// Cleared after one arcade calculation and set again by pushHappened, so the modifier
            /// is recomputed once per push rather than on every frame.
            /// </summary>
            private bool actArcadeModeUpdateOn = true;
            private bool actAll;

            //arcade mode stuff
            private float arcadeDistance = 30f;
            /// <summary>
            /// Scales the tracked player's push force before it enters the arcade formula; the
            /// result is stored in arcadeForceModifier and can be read through ArcadeForceModifier.
            /// </summary>
            private float arcadeDifficulity = 1f;
            private float arcadeForceModifier = 1f;
            /// <summary>
            /// Floor for arcadeForceModifier, applied only when the tracked player's Position is
            /// not above this AI's and the gap exceeds arcadeDistance.
            /// </summary>
            private float arcadeMinimumSpeedForce = 1.5f;

            //pumping with mentality
            private float tempPump;
        #endregion
        /// <summary>
        /// Runs before any property is assigned, so the reaction time drawn here comes from the
        /// field defaults; executeAI draws it again on its first defense pass.
        /// </summary>
        public SnailAI(){

            lostPumpByDefense = 0;
            amIOnDefenseMode = false;
            isFirstDefense = true;
            reakcionTime = UnityEngine.Random.Range(reakcionTimeMin, reakcionTimeMax);

            // Stores the reciprocal of a draw from the pumping range, the same form pushHappened
            // produces; for example, a draw of 8 gives 0.125.
            pumpingPiece = 1 / UnityEngine.Random.Range(pumpingMin, pumpingMax);

            skillusePreference = new int[amountOfSkills];
            selectTargetPreference = new int[3];

            reakcionTimeMeanwhileDefense = 5f;
            reakcionTimeMeanwhileDefenseCounter = 0;

            actArcadeModeUpdateOn = true;

			#region debug
				//logtest
				defense = false;
				offense = false;
				pump = false;
				all = false;

				if(all){
					defense = true;
					offense = true;
					pump = true;
				}

				actDefense = false;
				actOffense = false;
				actArcadeMode = false;
				actAll = true;

				// With actAll true, every stage switch is turned on here; assigning ActAll later
				// only stores the flag and does not repeat this step.
				if(actAll){
					actDefense = true;
					actOffense = true;
					actArcadeMode = true;
				}
			#endregion
        }

        /// <summary>
        /// Wires this AI to the given player's events. Each push re-rolls the pump value and
        /// re-arms the arcade stage, and each skill added to that player arms defense mode, without
        /// which the reaction phase of defense never starts.
        /// </summary>
        public void subscribePlayer(Player p){
            p.OnPush += pushHappened;
            p.OnSkillAdded += skillGetOnMe;
        }

        public Mentality MyMentality{
            get { return myMentality; }
            set { myMentality = value; }
        }

        public int[] SkillusePreference{
            get { return skillusePreference; }
            set { skillusePreference = value; }
        }

        public int[] SelectTargetPreference{
            get { return selectTargetPreference; }
            set { selectTargetPreference = value;}
        }

        public float TimeToWait{
            get { return timeToWait; }
            set { timeToWait = value; }
        }

        public float PumpingMin{
            get { return pumpingMin; }
            set { pumpingMin = value; }
        }

        public float PumpingMax{
            get { return pumpingMax; }
            set { pumpingMax = value; }
        }

        public float LostPumpByDefensePercent{
            get { return lostPumpByDefensePercent; }
            set { lostPumpByDefensePercent = value; }
        }

        /// <summary>
        /// The setter divides by 1000 and the getter returns the divided value, so 250 stores 0.25,
        /// and writing back a value read from here divides it again.
        /// </summary>
        public float ReakcionTimeMin{
            get { return reakcionTimeMin; }
            set { reakcionTimeMin = value / 1000; }
        }

        public float ReakcionTimeMax{
            get { return reakcionTimeMax; }
            set { reakcionTimeMax = value / 1000; }
        }

        /// <summary>
        /// Same division by 1000 as ReakcionTimeMin: a value of 500 gives a repeat interval of 0.5.
        /// </summary>
        public float ReakcionTimeMeanwhileDefense{
            get { return reakcionTimeMeanwhileDefense; }
            set { reakcionTimeMeanwhileDefense = value / 1000; }
        }

        public int AmountOfSkillOnField{
            get { return amountOfSkillOnField; }
            set { amountOfSkillOnField = value; }
        }

        public bool ActOffense{
            set { actOffense = value; }
        }

        public bool ActDefense{
            set { actDefense = value; }
        }

        public bool ActArcadeMode{
            get { return actArcadeMode; }
            set { actArcadeMode = value; }
        }

        public bool ActAll{
            set { actAll = value; }
        }

        public float ArcadeDistance{
            get { return arcadeDistance; }
            set { arcadeDistance = value; }
        }

        public float ArcadeDifficulity{
            get { return arcadeDifficulity; }
            set { arcadeDifficulity = value; }
        }

        public float ArcadeForceModifier{
            get { return arcadeForceModifier; }
            set { arcadeForceModifier = value; }
        }

        public float ArcadeMinimumSpeedForce{
            get { return arcadeMinimumSpeedForce; }
            set { arcadeMinimumSpeedForce = value; }
        }

        /// <summary>
        /// Call once per frame with the frame time dt. The stages run in the order arcade, defense,
        /// offense; a defense press or any offense branch that fires returns early, so at most one
        /// skill is fired per call.
        /// </summary>
        public void executeAI(Player myPlayer, Map map, float dt){
            if(timeToRaceAI <= 0){
                timeToWait -= dt;
                if(timeToWait <= 0){
                    #region arcade mode
                        // Finds the first field whose player has no AI instance and derives
                        // arcadeForceModifier from that player's TotalPushForce and the gap to it;
                        // the break means only that one player is used.
                        if(actArcadeMode && actArcadeModeUpdateOn){
							myPlayer.TotalPushForceManually = false;
                            foreach(Field fieldItem in map.GetFieldList()){
                                if(fieldItem.MyPlayer.AI_Instance == null){
                                    // Positive when the tracked player's Position is greater than
                                    // this AI's.
                                    float distance = fieldItem.MyPlayer.Position - myPlayer.Position;
                                    float totalMovePower = fieldItem.MyPlayer.TotalPushForce * arcadeDifficulity;

                                    // A zero force would feed Log(0) below, so it is replaced by
                                    // 1, which makes the log term 0 and the power term 1.
                                    if(totalMovePower == 0){
                                        totalMovePower = 1;
                                    }

                                    // A far gap (beyond arcadeDistance, default 30) adds a power
                                    // term and a near gap adds a log term. With TotalPushForce 2
                                    // and difficulty 1, far gives 2 + 2^1.6, about 5.03, and near
                                    // gives 2 + ln 2, about 2.69.
                                    if(distance > 0){//player is behind me
                                        if(System.Math.Abs(distance) > arcadeDistance){
                                            arcadeForceModifier = fieldItem.MyPlayer.TotalPushForce + Mathf.Pow(totalMovePower, 1.6f);
                                        } else {
                                            arcadeForceModifier = fieldItem.MyPlayer.TotalPushForce + Mathf.Log(totalMovePower);
                                        }

                                        // Stops recalculation until the next push; if no field had
                                        // a player without an AI instance, the flag stays set and
                                        // the search repeats on the next call.
                                        actArcadeModeUpdateOn = false;
                                    } else {//player is in front of me
                                        // The same force minus a power or log term. With force 2
                                        // and difficulty 1, far gives 2 - 2^1.4, about -0.64,
                                        // which is raised to the floor of 1.5; near gives 2 - ln
                                        // 2, about 1.31, with no floor.
                                        if(System.Math.Abs(distance) > arcadeDistance){
                                            arcadeForceModifier = fieldItem.MyPlayer.TotalPushForce - Mathf.Pow(totalMovePower, 1.4f);
                                            if(arcadeForceModifier < arcadeMinimumSpeedForce){
                                                arcadeForceModifier = arcadeMinimumSpeedForce;
                                            }
                                        } else {
                                            arcadeForceModifier = fieldItem.MyPlayer.TotalPushForce - Mathf.Log(totalMovePower);
                                        }

                                        actArcadeModeUpdateOn = false;
                                    }
                                    break;
                                }
                            }
                        }
                    #endregion

                    #region defense
                        if(actDefense){
                            // Redraws the reaction time once, on the first defense pass, so bounds
                            // set through ReakcionTimeMin and ReakcionTimeMax after construction
                            // take effect.
                            if(isFirstDefense){
                                isFirstDefense = false;

                                reakcionTime = UnityEngine.Random.Range(reakcionTimeMin, reakcionTimeMax);
                            }

                            // A press this frame adds the per-press loss, which pushHappened later
                            // subtracts from the pump value, and skips offense for this call.
                            if(defensedAgainsSkillsOnMe(myPlayer, dt)){
                                lostPumpByDefense += lostPumpByDefensePercent;

								if(myPlayer.Id == playerID && defense){
									Log.logToFile("AI", "Player" + myPlayer.Id + ": vĂ©dekezĂ©s miatti pumpĂˇlĂˇs kiesĂ©s: " + lostPumpByDefense.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
									Log.logToFile("AI", "Player" + myPlayer.Id + ": vĂ©dekeztem", AssemblyCSharp.Debug.Severity.DEBUG);
								}
                                return;
                            }
                        }
                    #endregion

                    #region offense
                        if(actOffense){
                            // Offense goes ahead only if at least one CoolDownList entry is at or
                            // below zero; an empty list leaves the flag true, so nothing is fired.
                            bool nevercoolDown = true;
                            foreach(KeyValuePair<int, float> pair in myPlayer.CoolDownList){
                                if(pair.Value <= 0){
                                    nevercoolDown = false;

									if(myPlayer.Id == playerID && offense){
										Log.logToFile("AI", "Player" + myPlayer.Id + ": nincs cooldownon: " + pair.Key.ToString() + " -s skill cooldown Ă©rtĂ©ke: " + pair.Value.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
									}
                                }
                            }

                            if(!nevercoolDown){
                                if(myPlayer.Id == playerID && offense){
                                    AssemblyCSharp.Debug.LogInterface.Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂˇmadni fogok", AssemblyCSharp.Debug.Severity.DEBUG);
                                }
                                // 0 stands for no skill chosen; chooseSkillToAttack overwrites it
                                // only when its roll lands in a band.
                                usedSkill = 0;

                                List<SkillAndPreferencies> attackSkills = new List<SkillAndPreferencies>();

                                int counter = 0;
                                float fullPreference = 0f;
                                // counter tracks the position in SkillList for every skill,
                                // including skipped ones, so each candidate's weight comes from
                                // the slot of its own position. For example, if the skill at
                                // position 1 is on cooldown, the one at position 2 still reads
                                // skillusePreference[2].
                                foreach(KeyValuePair<int, SkillBase> pair in myPlayer.DefaultAttributes.SkillList){
                                    if(!pair.Value.Passive && pair.Value.canAICastSkill(myPlayer) && !myPlayer.SkillStates.IsSkillOnCoolDown(pair.Key)){
                                        SkillAndPreferencies temp = new SkillAndPreferencies();

                                        temp.tempAttackCurrentSkill = pair.Value;
                                        temp.tempAttackSkillCode = pair.Key;
                                        temp.skillusePreference = skillusePreference[counter];
                                        fullPreference += temp.skillusePreference;

                                        attackSkills.Add(temp);
                                    }
                                    counter++;
                                }

                                chooseSkillToAttack(myPlayer, attackSkills, fullPreference);

                                // Also reached when the roll is exactly 0 or every candidate
                                // weight is 0; see chooseSkillToAttack.
                                if(usedSkill == 0){//within chooseSkillToAttackfunction has no skill been choosen
                                    return;
                                }

                                int targetRange = UnityEngine.Random.Range(0, 100);
                                // target and shouldIAttack are results written by
                                // chooseAimToAttack, so they are cleared before each selection.
                                target = 0;
                                shouldIAttack = false;

                                // Every player whose Id differs from this one is a possible
                                // target.
                                List<Player> targetPlayers = new List<Player>();

                                foreach(Field fieldItem in map.GetFieldList()){
                                    if(fieldItem.MyPlayer.Id != myPlayer.Id){//not myself
                                        targetPlayers.Add(fieldItem.MyPlayer);

                                        if(myPlayer.Id == playerID && offense){
                                            Log.logToFile("AI", "Player" + myPlayer.Id + ": Player" + fieldItem.MyPlayer.Id + " pozicioja: " + fieldItem.MyPlayer.GetRacePosition().ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                        }
                                    }
                                }

                                // Sorts by Position in descending order, so index 0 holds the
                                // largest Position. The first switch case in chooseAimToAttack
                                // picks by this order, while the BALSZ case re-sorts the list
                                // ascending.
                                targetPlayers.Sort(delegate(Player p1, Player p2){
                                    if(p1.Position == p2.Position){
                                        return 0;
                                    } else if(p1.Position < p2.Position){
                                        return 1;
                                    } else {
                                        return -1;
                                    }
                                });

                                if(myPlayer.Id == playerID && offense){
                                    Log.logToFile("AI", "Player" + myPlayer.Id + ": JĂˇtĂ©kosok sorbatĂ©ve (csĂ¶kkenĹ‘be)", AssemblyCSharp.Debug.Severity.DEBUG);
                                    foreach(Player player in targetPlayers){
                                        Log.logToFile("AI", "Player" + player.Id + " pozicio: " + player.GetRacePosition().ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                    }
                                }

                                // Compares this AI's Position with the last field's Length; at a
                                // ratio of 0.05 or less (50 on a track of 1000), the target is
                                // drawn uniformly from all opponents and mentality is ignored.
                                if((myPlayer.Position / map.GetFieldList().Last.Value.Length) <= 0.05){//no mentality in the first 5% of the track
                                    // Integer Range excludes its upper bound, so any index from 0
                                    // to Count - 1 can come out.
                                    target = UnityEngine.Random.Range(0, targetPlayers.Count);
                                    attackSelectedPlayer(myPlayer, targetPlayers[target].Id);

                                    if(myPlayer.Id == playerID && offense){
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": A tĂˇv elsĹ‘ 5% nincs mentalitĂˇs hanem totalis randompoziciom: " + myPlayer.Position.ToString() + " A teljes palyahossz: " + map.GetFieldList().Last.Value.Length.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂˇmadott jĂˇtĂ©kos: " + targetPlayers[target].Id.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                    }
                                    return;
                                }

                                if(myPlayer.Id == playerID && offense){
                                    Log.logToFile("AI", "Player" + myPlayer.Id + ": Mentalitasom: " + MyMentality.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                }

                                // Re-rolls the target until its field holds at most
                                // amountOfSkillOnField skills, for at most ten tries; after ten,
                                // the last pick is kept anyway. first tells chooseAimToAttack
                                // which try this is. shouldIAttack and target are not cleared
                                // between tries, so a result from an earlier try can carry over.
                                int first = 0;
                                do{
                                    first++;

                                    // Integer draw from 0 to 99, compared with cumulative
                                    // percentages in chooseAimToAttack.
                                    targetRange = UnityEngine.Random.Range(0, 100);
                                    chooseAimToAttack(targetRange, targetPlayers, myPlayer, first);

                                    if(myPlayer.Id == playerID && offense){
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": a megtĂˇmadandĂł player elotti akadalyok szama: " + map.GetField(targetPlayers[target].Id).Skills.Count.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": Maximum ennyi lehet elotte: " + amountOfSkillOnField.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                    }
                                } while(map.GetField(targetPlayers[target].Id).Skills.Count > amountOfSkillOnField && first < 10);

                                // For the mentality in the first switch case: when index 0 was
                                // picked, its remaining distance to the last field's Length is
                                // under that field's Distance, and there are other opponents, the
                                // attack goes to index 1 or 2 instead.
                                if(MyMentality == Mentality.FAGGOT && target == 0 && (map.GetFieldList().Last.Value.Length - targetPlayers[0].Position) < map.GetFieldList().Last.Value.Distance && targetPlayers.Count > 1){
                                    // The float draw from [1, 2.9] truncates to 1 or 2 and is then
                                    // capped at Count - 1; with two opponents, it is always 1.
                                    target = Math.Min((int)UnityEngine.Random.Range(1, 2.9f), targetPlayers.Count - 1);
                                    attackSelectedPlayer(myPlayer, targetPlayers[target].Id);

                                    if(myPlayer.Id == playerID && offense){
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂşl kĂ¶zelvolt ezĂ©rt mĂˇst tĂˇmadol", AssemblyCSharp.Debug.Severity.DEBUG);
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂˇmadom a " + targetPlayers[target].Id.ToString() + " jĂˇtĂ©kost", AssemblyCSharp.Debug.Severity.DEBUG);
                                    }
                                    return;
                                }

                                // For BALSZ the list is now ascending, so index 0 holds the
                                // smallest Position. When index 3 was picked and the opponent at
                                // index 0 is within the last field's Distance of its Length, the
                                // attack goes to index 0 or 1 instead.
                                if(MyMentality == Mentality.BALSZ && target == 3 && (map.GetFieldList().Last.Value.Length - targetPlayers[0].Position) < map.GetFieldList().Last.Value.Distance){
                                    // The float draw from [0, 1.9] truncates to 0 or 1.
                                    target = (int)UnityEngine.Random.Range(0, 1.9f);
                                    attackSelectedPlayer(myPlayer, targetPlayers[target].Id);

                                    if(myPlayer.Id == playerID && offense){
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂşl kĂ¶zelvolt ezĂ©rt mĂˇst tĂˇmadok", AssemblyCSharp.Debug.Severity.DEBUG);
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂˇmadom a " + targetPlayers[target].Id.ToString() + " jĂˇtĂ©kost", AssemblyCSharp.Debug.Severity.DEBUG);
                                    }
                                    return;
                                }

                                // Reached after the retry loop; if the mentality found no target,
                                // as with any mentality other than the two handled, nothing is
                                // fired on this call.
                                if(shouldIAttack){
                                    if(myPlayer.Id == playerID && offense){
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂˇmadom a player" + targetPlayers[target].Id.ToString() + " a kĂ¶vetkezĂ¶ skillel: " + usedSkill.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                                        Log.logToFile("AI", "Player" + myPlayer.Id + ": tĂˇmadtam", AssemblyCSharp.Debug.Severity.DEBUG);
                                    }
                                    attackSelectedPlayer(myPlayer, targetPlayers[target].Id);
                                    return;
                                }
                            }
                        }
                    #endregion
                }
            }

            // Counts timeToRaceAI down only while it is non-negative; starting from 0, it can only
            // fall below zero, and from then on the gate at the top stays open.
            if(timeToRaceAI >= 0){
                timeToRaceAI -= dt;
            }
        }

        /// <summary>
        /// Handler for OnPush, where pp is the pushing player. It re-arms the arcade stage, then
        /// derives a new pumpingPiece from a fresh draw: the draw is reduced by the defense loss
        /// percentage and inverted, and the loss is then cleared.
        /// </summary>
        private void pushHappened(Player pp){
            pumpingPiece = UnityEngine.Random.Range(PumpingMin, PumpingMax);

			//arcade mod 
			actArcadeModeUpdateOn = true;

			if(pp.Id == playerID && pump){
				Log.logToFile("AI", "Push happened ezĂ©rt pumpingPiece : " + pumpingPiece.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
			}

			// Example: a draw of 8 with a loss of 25 gives 8 - 8*25/100 = 6, which the inversion
			// below turns into 1/6, about 0.167.
			pumpingPiece -= pumpingPiece * lostPumpByDefense / 100;

			if(pp.Id == playerID && pump){
				Log.logToFile("AI", "Push happened ezĂ©rt pumpingPiece vĂ©dekezĂ©ssel mĂłdosĂ\u00ADtott : " + pumpingPiece.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
			}

            pumpingPiece = 1 / pumpingPiece;

			if(pp.Id == playerID && pump){
				Log.logToFile("AI", "Push happened ezĂ©rt pumpingPiece tĂ©nyleges(1mp alatt)  : " + pumpingPiece.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
			}

            // A loss above 100 makes the value negative before inversion, so it is still negative
            // after it; this step resets it to 1.
            if(pumpingPiece <= 0){
                pumpingPiece = 1;
			}

            // Both are reset, so the next push starts with a fresh defense tally.
            pumpingCounter = 0;
            lostPumpByDefense = 0;

			if(pp.Id == playerID && pump){
				Log.logToFile("AI", "Push happened ezĂ©rt pumpingCounter : " + pumpingCounter.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                Log.logToFile("AI", "Push happened ezĂ©rt lostPumpByDefense : " + lostPumpByDefense.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                Log.logToFile("AI", "Push happened ezĂ©rt pumpingPiece : " + pumpingPiece.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
			}
        }

        /// <summary>
        /// Handler for OnSkillAdded: any added skill, of any type, arms defense mode;
        /// defensedAgainsSkillsOnMe clears it once no STALK skill is active.
        /// </summary>
        public void skillGetOnMe(Player sender, SkillBase skill){
            amIOnDefenseMode = true;
        }

        /// <summary>
        /// Returns true when it pressed defense on this call. In the first phase, with defense mode
        /// armed, STALK skills active and no ongoing defense, it waits reakcionTime before the
        /// first press. In the second phase, while defensecontinue is set, it presses again every
        /// reakcionTimeMeanwhileDefense, and it clears both flags once no unexpired STALK skill
        /// remains.
        /// </summary>
        private bool defensedAgainsSkillsOnMe(Player myPlayer, float dt){
			if(myPlayer.Id == playerID && defense){
				Log.logToFile("AI", "Player" + myPlayer.Id + ": VĂ©dekezĂ©s kezdete", AssemblyCSharp.Debug.Severity.DEBUG);
			}

            // Counts unexpired STALK skills on this player; skills of other types never trigger
            // defense.
            int counterAttackSkillsActiveUsed = 0;
            foreach(SkillBase activeSkill in myPlayer.SkillList){
                if(!activeSkill.IsExpired() && activeSkill.Type == SkillType.STALK){
                    counterAttackSkillsActiveUsed++;

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": " + activeSkill.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": skillbol hatralevo ido: " + activeSkill.DurationTime.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": skillbol hatralevo push: " + activeSkill.DurationPush.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
					}
                }
            }

			if(myPlayer.Id == playerID && defense){
				Log.logToFile("AI", "Player" + myPlayer.Id + ": aktiv skillek szama rajtam: " + counterAttackSkillsActiveUsed.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
			}

            if(amIOnDefenseMode && counterAttackSkillsActiveUsed > 0 && !defensecontinue){
				if(myPlayer.Id == playerID && defense && !defensecontinue){
					Log.logToFile("AI", "Player" + myPlayer.Id + ": reakcio ido" + reakcionTime.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
					Log.logToFile("AI", "Player" + myPlayer.Id + ": eltelt ido" + reakcionTimeCurrent.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
				}

                // The check comes before dt is added, so with reakcionTime 0.25 and dt 0.1 the
                // counter goes 0, 0.1, 0.2, 0.3, and the press happens on the fourth call.
                if(reakcionTimeCurrent >= reakcionTime){
                    myPlayer.forceDefense();

                    // Restarts the repeat timer, so the first repeat press comes a full interval
                    // after this one, and draws a new reaction time for the next attack.
                    reakcionTimeMeanwhileDefenseCounter = 0;

                    reakcionTime = UnityEngine.Random.Range(reakcionTimeMin, reakcionTimeMax);
                    reakcionTimeCurrent = 0;

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": player nyomott vedekezest", AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": uj reakcio ido" + reakcionTime.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": folyamatos reagĂˇlĂˇs be", AssemblyCSharp.Debug.Severity.DEBUG);
					}

                    defensecontinue = true;
                    return true;
                }
                    reakcionTimeCurrent += dt;

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": reakcio ido mĂ©g kicsi", AssemblyCSharp.Debug.Severity.DEBUG);
					}
                    return false;
            }

            //if this character got counter attacked it will keep responding to that attack every reakcionTimeMeanwhileDefense
            counterAttackSkillsActiveUsed = 0;
            // Counts the STALK skills again, this time to decide whether the repeat phase ends.
            foreach(SkillBase activeSkill in myPlayer.SkillList){
                if(!activeSkill.IsExpired() && (activeSkill.Type == SkillType.STALK)){
                    counterAttackSkillsActiveUsed++;

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": " + activeSkill.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": skillbol hatralevo ido" + activeSkill.DurationTime.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": skillbol hatralevo push" + activeSkill.DurationPush.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
					}
                }
            }

            // With no active STALK skill, defense mode ends; the next OnSkillAdded must arm it
            // again before the reaction phase can run.
            if(counterAttackSkillsActiveUsed == 0){
                amIOnDefenseMode = false;
                defensecontinue = false;
                if(myPlayer.Id == playerID && defense){
                    Log.logToFile("AI", "Player" + myPlayer.Id + ": folyamatosan reagĂˇlĂˇs ki", AssemblyCSharp.Debug.Severity.DEBUG);
                }
            }

            if(defensecontinue){

                // Subtracting the interval rather than zeroing keeps the overshoot. With an
                // interval of 0.5 and dt 0.2, the counter goes 0, 0.2, 0.4, 0.6, then presses and
                // restarts at 0.1.
                if(reakcionTimeMeanwhileDefenseCounter >= reakcionTimeMeanwhileDefense){
                    myPlayer.forceDefense();

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": ReakcionTimeMeanwhileDefenseCounter" + reakcionTimeMeanwhileDefenseCounter.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": ReakcionTimeMeanwhileDefense" + reakcionTimeMeanwhileDefense.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": Ăšjra vĂ©dekeztem", AssemblyCSharp.Debug.Severity.DEBUG);
					}

                    reakcionTimeMeanwhileDefenseCounter -= reakcionTimeMeanwhileDefense;

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": ReakcionTimeMeanwhileDefenseCounter" + reakcionTimeMeanwhileDefenseCounter.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": folyamatosan reagĂˇlĂˇlok", AssemblyCSharp.Debug.Severity.DEBUG);
					}
                    return true;
                } else {
                    reakcionTimeMeanwhileDefenseCounter += dt;

					if(myPlayer.Id == playerID && defense){
						Log.logToFile("AI", "Player" + myPlayer.Id + ": ReakcionTimeMeanwhileDefenseCounter" + reakcionTimeMeanwhileDefenseCounter.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": ReakcionTimeMeanwhileDefense" + reakcionTimeMeanwhileDefense.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
						Log.logToFile("AI", "Player" + myPlayer.Id + ": sajna a vĂ©dekezĂ©si idĹ‘ mĂ©g kicsi", AssemblyCSharp.Debug.Severity.DEBUG);
					}
                    return false;
                }
            }

			if(myPlayer.Id == playerID && defense){
				Log.logToFile("AI", "Player" + myPlayer.Id + ": aktiv skillek szama rajtam fgv vĂ©gĂ©n " + counterAttackSkillsActiveUsed.ToString() + " EzĂ©rt nem vĂ©dekezek", AssemblyCSharp.Debug.Severity.DEBUG);
				Log.logToFile("AI", "Player" + myPlayer.Id + ": VĂ©dekezĂ©s VĂ©ge", AssemblyCSharp.Debug.Severity.DEBUG);
			}
            return false;
        }

        /// <summary>
        /// Weighted roll over the candidates. Each weight is scaled by 100 / fullPreference, so the
        /// bands sum to 100, and the skill whose band holds a draw from [0, 100] is written to
        /// usedSkill. For example, weights 1 and 3 give bands (0, 25] and (25, 100], and a draw of
        /// 60 picks the second. An empty list leaves usedSkill untouched.
        /// </summary>
        private void chooseSkillToAttack(Player myPlayer, List<SkillAndPreferencies> attackSkills, float fullPreference, int depth = 5){
            if(attackSkills.Count == 0){
                return;
            }

            // If every weight is 0, this is infinity, each band becomes NaN, every comparison
            // fails, and no skill is chosen.
            float onepercent = (100 / fullPreference);

            float weightedrng = UnityEngine.Random.Range(0f, 100f);
            float currentweigth = 0;

            foreach(SkillAndPreferencies item in attackSkills){
                float rangeOfThisSkill = item.skillusePreference * onepercent;

                // Bands exclude their lower edge, so a draw of exactly 0 matches nothing; a weight
                // of 0 gives an empty band that is never picked.
                if(weightedrng > currentweigth && (weightedrng <= currentweigth + rangeOfThisSkill)){
                    usedSkill = item.tempAttackSkillCode;
                    return;
                }
                currentweigth += rangeOfThisSkill;
            }
        }

        /// <summary>
        /// Sets shouldIAttack and target from a roll of 0 to 99 against selectTargetPreference. The
        /// first switch case picks by rank in the descending list built by executeAI; BALSZ picks
        /// among opponents whose Position is above this AI's. Any other mentality leaves both
        /// fields as they were.
        /// </summary>
        private void chooseAimToAttack(float targetRange, List<Player> targetPlayers, Player myPlayer, int first){
            switch(myMentality){
                case Mentality.FAGGOT:
                    // With a single opponent, the bands are skipped and index 0 is attacked.
                    if(targetPlayers.Count == 1){//prevent empty player list
                        shouldIAttack = true;
                        target = 0;
                        return;
                    }

                    // Cumulative bands: with weights 50 and 30, a roll up to 50 picks index 0, a
                    // roll from 51 to 80 picks index 1, and a roll above 80 picks index 2, capped
                    // at Count - 1.
                    if(targetRange <= selectTargetPreference[0]){
                        shouldIAttack = true;
                        target = 0;
                    }
                    if(targetRange > selectTargetPreference[0] && targetRange <= (selectTargetPreference[0] + selectTargetPreference[1])){
                        shouldIAttack = true;
                        target = 1;
                    }
                    if(targetRange > (selectTargetPreference[0] + selectTargetPreference[1])){
                        shouldIAttack = true;
                        target = Math.Min(2, targetPlayers.Count - 1);
                    }
                    break;
                case Mentality.BALSZ:
                    // Re-sorts ascending by Position on the first try only; the list keeps this
                    // order for later tries and for the checks back in executeAI.
                    if(first == 1){
                        targetPlayers.Sort(delegate(Player p1, Player p2){
                            if(p1.Position == p2.Position){
                                return 0;
                            } else if(p1.Position < p2.Position){
                                return -1;
                            } else {
                                return 1;
                            }
                        });
                    }

                    // First band: the first opponent, counting up from the lowest Position, whose
                    // Position is above this AI's. For example, an AI at 100 with opponents at 80,
                    // 120 and 150 picks index 1.
                    if(targetRange <= selectTargetPreference[0]){
                        for(int counter = 0; counter < targetPlayers.Count; counter ++){
                            if(myPlayer.Position < targetPlayers[counter].Position){
                                shouldIAttack = true;
                                target = counter;
                                break;
                            }
                        }
                    }
                    // Second band: the second opponent above this AI, which is index 2 in the
                    // example above.
                    if(targetRange > selectTargetPreference[0] && targetRange <= (selectTargetPreference[0] + selectTargetPreference[1])){
                        int counter = 0;
                        for(int usedcounter = 0; usedcounter < targetPlayers.Count; usedcounter++){
                            if(myPlayer.Position < targetPlayers[usedcounter].Position){
                                if(counter == 1){
                                    shouldIAttack = true;
                                    target = usedcounter;
                                    break;
                                } else {
                                    counter ++;
                                }
                            }
                        }
                    }
                    // Third band: the third opponent above this AI; in the example none exists, so
                    // target and shouldIAttack are left unchanged.
                    if(targetRange > (selectTargetPreference[0] + selectTargetPreference[1])){
                        int counter = 0;
                        for(int usedcounter = 0; usedcounter < targetPlayers.Count; usedcounter++){
                            if(myPlayer.Position < targetPlayers[usedcounter].Position){
                                if(counter == 2){
                                    shouldIAttack = true;
                                    target = usedcounter;
                                    break;
                                } else {
                                    counter ++;
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            if(myPlayer.Id == playerID && offense){
                Log.logToFile("AI", "Player" + myPlayer.Id + ":  a tĂˇmadandĂł player " + targetPlayers[target].Id.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
                Log.logToFile("AI", "Player" + myPlayer.Id + ": random: " + targetRange.ToString(), AssemblyCSharp.Debug.Severity.DEBUG);
            }
        }

        /// <summary>
        /// Checks again that the AI may cast the chosen skill before firing it at the given player
        /// Id; usedSkill must be a key in SkillList.
        /// </summary>
        private void attackSelectedPlayer(Player self, int selectedPlayerId){
            if(self.DefaultAttributes.SkillList[usedSkill].canAICastSkill(self)){
                self.Fire(usedSkill, selectedPlayerId);
            }
        }
    }
}
