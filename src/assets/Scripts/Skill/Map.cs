/*
 * Ties all players' fields into one race. It steps each field every tick, sends cast skills to the
 * right fields, keeps placed bananas and ranks players by their position. Publish and the
 * PublishInstant overload without a target give every active field its own copy of the skill. The
 * overloads with target_id find the field by FieldId and pass on the given skill object itself.
 * Each constructed Map stores itself in a static reference that getGlobalReference returns, so the
 * most recently built Map is the one reached that way.
 */
using AssemblyCSharp.Debug;
using AssemblyCSharp.Game.Race;
using System.Collections.Generic;
using UnityEngine;

// Not a singleton
namespace AssemblyCSharp
{
    namespace Game
    {
        public class Map
        {
            #region Debug
            /// <summary>
            /// Each constructor increments the static i and copies it here, so iii numbers Maps in
            /// creation order starting at 1.
            /// </summary>
            public int iii;
            public static int i = 0;
            #endregion

            // Turns the debug logging on or off
            private bool debugmode = false;
            /// <summary>
            /// Overwritten by every new Map.
            /// </summary>
            private static Map global_map_reference;
            
            /// <summary>
            /// Fields in the order AddField was called; StepTime and every lookup walk them in this
            /// order.
            /// </summary>
            private LinkedList<Field> fieldList;
            /// <summary>
            /// Summed only in StepTime, not in StepTimeToRace.
            /// </summary>
            private float elapsedTime;

            private List<Reward> rewards;
            /// <summary>
            /// Elhelyezett banánok listája
            /// </summary>
            private List<Banana> bananaList;

            public float ElapsedTime
            {
                get { return elapsedTime; }
            }

            public List<Banana> BananaList
            {
                get { return bananaList; }
            }

            public int NumberOfPlayers
            {
                get { return fieldList.Count; }
            }

            public List<Reward> Rewards
            {
                get { return rewards; }
            }

            /// <summary>
            /// Appends without a duplicate check, and bananas stay in the list after they expire.
            /// The dump below runs only when debugmode is set and counts the bananas not yet
            /// expired.
            /// </summary>
            public void SetBanana(Banana b)
            {
                bananaList.Add(b);
                
                if (debugmode)
                {
                    int count = 0;

                    Debug.LogInterface.Log.logToFile("Map","", Severity.DEBUG);
                    Debug.LogInterface.Log.logToFile("Map", "a lista mérete: " + bananaList.Count.ToString(), Severity.DEBUG);
                    foreach (Banana item in bananaList)
                    {
                        Debug.LogInterface.Log.logToFile("Map", "A listában lévő skill neve: " + item.EasterEgg.ToString(), Severity.DEBUG);
                        Debug.LogInterface.Log.logToFile("Map", "IsExpired: " + item.IsExpired().ToString(), Severity.DEBUG);
                        Debug.LogInterface.Log.logToFile("Map", "TimeToDie: " + item.TimeToDie.ToString(), Severity.DEBUG);
                        Debug.LogInterface.Log.logToFile("Map", "Position: " + item.Position.ToString(), Severity.DEBUG);
                        if (!item.IsExpired())
                        {
                            count++;
                        }
                    }
                    Debug.LogInterface.Log.logToFile("Map", "A listában az aktív banánok száma: " + count.ToString(), Severity.DEBUG);
                }
            }

            //visszaadja, hogy ott van-e a helyén a banán és ha igen kiveszi a listából.
            //minden banán csak egyszer működik.
            public SkillBase GetBananaFromList(Vector2 v)
            {
                // Returns the skill of the first banana that is not yet expired and whose AmIGetIt
                // accepts v, or null if there is none. The banana is marked expired rather than
                // removed, so the list is not changed during the foreach and a later call cannot
                // return it again.
                foreach (Banana item in bananaList)
                {
                    if (item.AmIGetIt(v) && !item.IsExpired())
                    {
                        item.Expire();
                        
                        if (debugmode)
                        {
                            Debug.LogInterface.Log.logToFile("Map","A kiválasztott banánt kivesszük a listából ",Severity.DEBUG);
                            Debug.LogInterface.Log.logToFile("Map","A kiválasztott skill: "+ item.EasterEgg.ToString(),Severity.DEBUG);
                            Debug.LogInterface.Log.logToFile("Map","Position: "+ item.Position.ToString(),Severity.DEBUG);
                        }
                        return item.EasterEgg;
                    }
                }
                return null;
            }

            //konstruktor
            public Map()
            {
                this.fieldList = new LinkedList<Field>();
                this.bananaList = new List<Banana>();
                this.rewards = new List<Reward>();

                // Replaces whatever Map was stored before.
                Map.global_map_reference = this;
                i++;
                iii = i;
            }

            public static Map getGlobalReference()
            {
                return global_map_reference;
            }

            /// <summary>
            /// Each active field gets its own copy, so position and field timer are set separately
            /// per lane. The caster's own field turns it down inside AddSkill, and the result is
            /// true if any field accepted it.
            /// </summary>
            public bool Publish(SkillBase sb, int player_id)
            {
                bool itFired = false;
                foreach (Field tmp in fieldList)
                {
                    if (tmp.IsActive)
                        if (tmp.AddSkill(CopyWithCaster(sb), player_id))
                            itFired = true;
                }

                return itFired;
            }

            public bool Publish(SkillBase sb, int player_id, int target_id)
            {
                foreach (Field tmp in fieldList)
                {
                    // Only the first active field with a matching id receives the skill, and it
                    // gets the passed object, not a copy.
                    if (tmp.FieldId == target_id)
                        if (tmp.IsActive)
                            return tmp.AddSkill(sb, player_id);
                }

                return false;
            }

            /// <summary>
            /// Puts the trap at the given position on the target field, through the same lookup as
            /// the targeted Publish.
            /// </summary>
            public bool PublishTrap(SkillBase sb, int player_id, int target_id, float _position)
            {
                foreach (Field tmp in fieldList)
                {
                    if (tmp.FieldId == target_id)
                        if (tmp.IsActive)
                            return tmp.AddSkillTrap(sb, player_id, _position);
                }

                return false;
            }

            /// <summary>
            /// Also places copies as traps on every active field through AddSkill, and returns true
            /// if any field accepted one.
            /// </summary>
            public bool PublishInstant(SkillBase sb, int player_id)
            {
                bool itFired = false;
                foreach (Field tmp in fieldList)
                {
                    if (tmp.IsActive)
                    {
                        if (tmp.AddSkill(CopyWithCaster(sb), player_id))
                            itFired = true;
                    }
                }

                return itFired;
            }

            private static SkillBase CopyWithCaster(SkillBase sb)
            {
                // The caster id is set on the copy from the source, so the copy keeps it whatever
                // createCopy does with it.
                SkillBase copy = sb.createCopy();
                copy.CastingPlayerId = sb.CastingPlayerId;
                return copy;
            }

            /// <summary>
            /// Hands the skill straight to the target's player through AddSkillOnPlayer instead of
            /// placing a trap.
            /// </summary>
            public bool PublishInstant(SkillBase sb, int player_id, int target_id)
            {
                foreach (Field tmp in fieldList)
                {
                    if (tmp.FieldId == target_id)
                    {
                        if (tmp.IsActive)
                        {
                            return tmp.AddSkillOnPlayer(sb, player_id);
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Returns null when no field has that id.
            /// </summary>
            public Field GetField(int id)
            {
                foreach (Field tmp in fieldList)
                {
                    if (id == tmp.FieldId)
                        return tmp;
                }

                return null;
            }

            /// <summary>
            /// Fields step in list order, then bananas, then the clock.
            /// </summary>
            public void StepTime(float dt)
            {
                foreach (Field tmp in fieldList)
                    tmp.StepTime(dt);

                //Banánok léptetése
                foreach (Banana tmp in bananaList)
                    tmp.StepTime(dt);
                elapsedTime += dt;
            }

            /// <summary>
            /// Neither bananas nor elapsedTime advance here.
            /// </summary>
            public void StepTimeToRace(float dt)
            {
                foreach (Field tmp in fieldList)
                    tmp.StepTimeToRace(dt);
            }

            /// <summary>
            /// A player that has finished ends the race only when every field's player has
            /// finished, and an empty map counts as ended.
            /// </summary>
            public bool CheckEndCondition()
            {
                foreach (Field tmp in fieldList)
                    if (!tmp.MyPlayer.FinishedTheRace)
                        return false;
                return true;
            }

            public void AddField(Field f)
            {
                fieldList.AddLast(f);
            }

            /// <summary>
            /// Returns the live list, so changes made by callers affect the map.
            /// </summary>
            public LinkedList<Field> GetFieldList()
            {
                return fieldList;
            }


            /// <summary>
            /// Gets the racing position of the player
            /// </summary>
            /// <param name="player_id"></param>
            /// <returns></returns>
            public int GetPlayerRacePosition(int player_id)
            {
                // Rank is 1 plus the number of other players counted as ahead, or -1 for an
                // unknown id. A finished player always counts as ahead, even when the asked player
                // has also finished.
                int racePosition = 1;
                float mypos = 0;
                bool found = false;

                foreach (Field tmp in fieldList)
                {
                   
                    if (tmp.FieldId == player_id)
                    {
                        mypos = tmp.MyPlayer.Position;
                        found = true;
                        break;
                    }
                        
                    

                }

                if (!found)
                    return -1;


                // Ties count against the race owner's own player but not against others. With the
                // owner and B both at 200, the owner ranks 2 and B ranks 1.
                if (player_id == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id)
                {
                    foreach (Field tmp in fieldList)
                    {
                        if (tmp.FieldId != player_id)
                        {
                            if (tmp.MyPlayer.Position >= mypos || tmp.MyPlayer.FinishedTheRace)
                            {
                                racePosition++;
                            }
                                
                        }
                    }
                }
                else
                {
                    foreach (Field tmp in fieldList)
                    {
                        if (tmp.FieldId != player_id)
                        {
                            if (tmp.MyPlayer.Position > mypos || tmp.MyPlayer.FinishedTheRace)
                            {
                                racePosition++;
                            }
                        }
                    }
                }
                    

                return racePosition;
            }

            /// <summary>
            /// A versenyben n. helyen lévő játékost adja vissza
            /// </summary>
            /// <param name="n">hanyas helyezés</param>
            /// <returns></returns>
            public Player GetPlayerAtRacePosition(int n)
            {
                // Relies on each player's own GetRacePosition and returns the first match in field
                // order, or null.
                foreach (Field tmp in fieldList)
                {
                    if (tmp.MyPlayer.GetRacePosition() == n)
                        return tmp.MyPlayer;
                }

                return null;
            }


        }
    }
}
