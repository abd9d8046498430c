/*
 * Runs one player's lane of a race. It keeps the skill traps placed along the track and moves the
 * player along it each tick. Other players' skills come in through AddSkill, which spaces them
 * relative to the player and the traps already there. AddSkillTrap puts a skill at a position the
 * caller chooses, and AddSkillOnPlayer hands it straight to the player. Each placed trap is queued
 * in EventCache, and delayedOnSkillEnteredField raises OnSkillEnteredField to subscribers.
 * StepTime moves the player, ages out traps and gives the player every trap it passed during the
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = AssemblyCSharp.Debug;

namespace AssemblyCSharp
{
    namespace Game
    {
        public class Field
        {
            private Player player;
            /// <summary>
            /// Traps on this lane with their positions in metres. New entries always go to the end,
            /// so the list is not sorted by position and AddSkill scans all of it to find the
            /// nearest and farthest trap.
            /// </summary>
            private LinkedList<SkillPosition> skills;
            /// <summary>
            /// Copied from the player's Id at construction; Map looks fields up by this value.
            /// </summary>
            private int fieldId;
            private bool isActive;
            private bool areTrapsVisible;

            private float distance = 50; // lerakja a tirpákot 50 méter után és 50 méterenként 

            /// <summary>
            /// Finish line in metres: traps at or beyond it are refused, and the player is flagged
            /// finished once its position reaches it.
            /// </summary>
            private float length = 750;

            /// <summary>
            /// Width of the zone behind the player in which a trap counts as hit; StepTime sets it
            /// to the distance covered in the step before it is read.
            /// </summary>
            private float epsilonToDetect = 5f;

            /// <summary>
            /// The field starts active with traps visible, and p must be non-null because its Id is
            /// read at once.
            /// </summary>
            public Field(Player p)
            {
                isActive = true;
                areTrapsVisible = true;
                player = p;
                fieldId = player.Id;
                skills = new LinkedList<SkillPosition>();
            }

            public delegate void skillEnteredFieldDelegate(Field sender, SkillBase skill, float positionOnField);
            public event skillEnteredFieldDelegate OnSkillEnteredField;

            #region Accessors

            public bool IsActive
            {
                get { return isActive; }
                set { isActive = value; }
            }

            public bool AreTrapsVisible
            {
                get { return areTrapsVisible; }
                set { areTrapsVisible = value; }
            }

            public LinkedList<SkillPosition> Skills
            {
                get { return skills; }
            }

            public Player MyPlayer
            {
                get { return player; }
            }

            /** A pálya hossza méterben */
            public float Length
            {
                get { return length; }
                set { length = value; }
            }

            /** Távolság méterben mikor tegye le a skillt a pálya */
            public float Distance
            {
                get { return distance; }
                set { distance = value; }
            }

	        /** Pálya azonosítója */
            public int FieldId
            {
                get { return fieldId; }
            }

	        #endregion

            /// <summary>
            /// Puts the trap where the caller says. Unlike AddSkill, it checks neither the source
            /// player nor the player's progress and does not set the skill's own Position. Only
            /// positions at or past length are refused: with length 750, a position of 760 returns
            /// false and queues no event.
            /// </summary>
            public bool AddSkillTrap(SkillBase sb, int source_player_id, float _position)
            {
                if (Debug._DEBUG.logSkillUsage)
                    Debug.LogInterface.Console.writeToConsole("Skill added to field " + fieldId + "; skill " + sb + " from player " + source_player_id);

                bool firedBoolean = false;

                SkillPosition sp = new SkillPosition();
                sp.skill = sb;
                sp.position = _position;

                if (sp.position < length)
                {
                    skills.AddLast(sp); firedBoolean = true;
                }

                // The entered-field notice is queued in EventCache instead of raising
                // OnSkillEnteredField here; the return value tells the caller whether the trap was
                // placed.
                if (firedBoolean)
                {
                    // The event that a skill has been added to field
                    EventCache.Instance.addToOnSkillEnteredField_Parameters(this, sb, sp.position);
                    return true;
                }

                return false;
            }

            /** A skillt másik játékos tette le és arra a pályára tesszük ahol hozzáadtuk */
            public bool AddSkill(SkillBase sb, int source_player_id)
            {
                // Places a skill cast by another player on this lane, spaced by distance, and
                // reports whether it was placed.
                if (Debug._DEBUG.logSkillUsage)
                    Debug.LogInterface.Console.writeToConsole("Skill added to field " + fieldId + "; skill " + sb + " from player " + source_player_id);

                bool firedBoolean = false;

                SkillPosition sp = new SkillPosition();
                sp.skill = sb;

                // The caster's own field never receives its skill, and neither does a player
                // already at or past the line.
                if (player.Id != source_player_id && player.Position < length)
                {
                    // On an empty lane the trap goes one spacing ahead of the player; with the
                    // player at 100 and distance 50 it lands at 150, or is dropped if that reaches
                    // length.
                    if (skills.Count == 0)
                    {
                        sp.position = player.Position + distance;
                        // The skill object also records its own position, so both the list entry
                        // and the skill hold the same value.
                        sp.skill.Position = sp.position;

                        if (sp.position < length)
                        {
                            skills.AddLast(sp);
                            firedBoolean = true;
                        }
                    }
                    else
                    {
                        bool found = false;

                        // maxPos starts at the player's position, so traps behind the player
                        // cannot pull the new trap back behind the player.
                        float minPos = float.MaxValue; // < ez lesz minPos
                        float maxPos = player.Position;
                        foreach (SkillPosition tmp in skills)
                        {
                            if (tmp.position < minPos)
                                minPos = tmp.position;

                            if (tmp.position > maxPos)
                                maxPos = tmp.position;
                        }

                        // If the nearest trap is more than two spacings ahead, the new one fills
                        // the gap just ahead of the player. With the player at 100, distance 50
                        // and traps at 300 and 350, the gap is 200 > 100, so the trap goes to 150.
                        // With traps at 180 and 350 the gap is 80, so it goes after the farthest,
                        // at 400.
                        if (minPos - player.Position > 2 * distance)
                        {
                            if (!found)
                            {
                                found = true;

                                sp.position = player.Position + distance;
                                sp.skill.Position = sp.position;

                                if (sp.position < length)
                                {
                                    skills.AddLast(sp);
                                    firedBoolean = true;
                                }
                            }
                        }

                        if (!found)
                        {
                            sp.position = maxPos + distance;
                            sp.skill.Position = sp.position;

                            if (sp.position < length)
                            {
                                skills.AddLast(sp);
                                firedBoolean = true;
                            }
                        }
                    }
                }

                if (firedBoolean)
                {
                    // The event that a skill has been added to field
                    EventCache.Instance.addToOnSkillEnteredField_Parameters(this, sb, sp.position);
                    return true;
                }

                return false;
            }

            // A skills field is on the player's field
            public void delayedOnSkillEnteredField(SkillBase _sb, float _position)
            {
                // Delivers a queued entered-field notice to subscribers and does nothing when
                // there are none.
                if (OnSkillEnteredField != null)
                    OnSkillEnteredField(this, _sb, _position);
            }

            /** A másik játékos a skillt közvetlen a targetre teszi */
            public bool AddSkillOnPlayer(SkillBase sb, int source_player_id)
            {
                // Skips the trap list and the entered-field notice entirely, and refuses the
                // caster's own field and a finished player.
                if (player.Id != source_player_id && !player.FinishedTheRace)
                {
                    player.AddSkill(sb);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Advances one tick: move the player, age traps, hand over the traps that were passed,
            /// then step the player itself.
            /// </summary>
            public void StepTime(float dt)
            {
                if (player.Position < length)
                {
                    float dx = player.CurrentSpeed;
                    player.Position += dx * dt;

                    // The hit zone is exactly this step's travel, so each trap is caught on the
                    // step that crosses it. At speed 10 and dt 0.1 the player moves 1 m, and traps
                    // in [pos-1, pos] are hit.
                    epsilonToDetect = dx * dt;

                    if (skills.Count > 0)
                    {
                        List<SkillPosition> expiredSkills = new List<SkillPosition>();

                        foreach (SkillPosition tmp in skills)
                        {
                            // Expired traps are collected first and removed in a second loop,
                            // because removing from a LinkedList while enumerating it with foreach
                            // throws InvalidOperationException.
                            tmp.skill.DurationOnField -= dt;
                            if (tmp.skill.DurationOnField <= 0)
                                expiredSkills.Add(tmp);
                        }

                        // lejárt skillek kivétele
                        foreach (SkillPosition tmp in expiredSkills)
                        {
                            // Expire is called on the skill before it leaves the lane.
                            tmp.skill.Expire();
                            skills.Remove(tmp);
                        }

                        LinkedList<SkillPosition> detectedSkills = new LinkedList<SkillPosition>();

                        foreach (SkillPosition tmp in skills)
                        {
                            // A failure while handling one trap is logged and the loop goes on
                            // with the others.
                            try
                            {
                                if (player.CurrentSpeed > 0)
                                {
                                    if ((tmp.position >= player.Position - epsilonToDetect) && (tmp.position <= player.Position))
                                    {
                                        player.AddSkill(tmp.skill);
                                        detectedSkills.AddLast(tmp);
                                    }
                                }
                                else // currentSpeed <= 0
                                {
                                    if ((tmp.position <= player.Position - epsilonToDetect) && (tmp.position >= player.Position))
                                    {
                                        player.AddSkill(tmp.skill);
                                        detectedSkills.AddLast(tmp);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                UnityEngine.Debug.LogWarning(e.Message);
                                UnityEngine.Debug.Log(e.StackTrace);
                            }
                        }

                        // Traps that were hit are removed after the loop for the same reason, so
                        // each trap reaches the player once.
                        foreach (SkillPosition tmp in detectedSkills)
                        {
                            skills.Remove(tmp);
                        }
                    }

                    // The player's own step runs after the tick's traps have been handed to it.
                    player.StepTime(dt);
                    if (player.Position >= length) player.FinishedTheRace = true; // over the line in this step: its place stands now, before the fields after it step
                }
                else  // (player.Position >= length), tehát befutott a célba
                {
                    // Once at or past the line, the player no longer moves, and each further step
                    // marks it finished and expires all its skills.
                    player.FinishedTheRace = true;
                    player.expireAllSkills();
                }
            }

            /// <summary>
            /// A lighter step that leaves traps and their timers untouched and only advances the
            /// player until it reaches length.
            /// </summary>
            public void StepTimeToRace(float dt)
            {
                if (player.Position < length)
                {
                    player.StepTimeToRace(dt);
                }
                else  // (player.Position >= length), tehát befutott a célba
                {
                    player.FinishedTheRace = true;
                }
            }
        }
    }
}
