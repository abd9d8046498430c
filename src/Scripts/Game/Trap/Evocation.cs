/*
 * A self-cast, instant defensive skill that switches off global cooldowns for a while. At start it
 * saves the GlobalCooldown of every skill in the player's DefaultAttributes.SkillList into
 * oldGCDs, keyed by skill code, and sets each one to 0. It also loads durationTime from Duration.
 * Every time step zeroes the cooldowns again and counts durationTime down, then expires at 0 or
 * below. Expire writes the saved values back onto the recorded player's skills before the base
 * expiry.
 */
using UnityEngine;
using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;
using System.Collections.Generic;

namespace AssemblyCSharp.Game
{
    public class Evocation : SkillBase
    {

        private float duration;

        /// <summary>
        /// Set at start. Expire restores cooldowns only through this reference, so an instance that
        /// never started restores nothing.
        /// </summary>
        private Player myPlayer;

        /// <summary>
        /// Filled with Add, which throws on a key that is already present. Nothing here clears it,
        /// so one instance can be started only once.
        /// </summary>
        private Dictionary<int, float> oldGCDs = new Dictionary<int, float>();

        public Evocation()
        {
            Type = SkillType.DEFENSE;
            DurationType = SkillDurationType.TIME_BASED;

            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;
            this.cooldown = 120;
            this.globalCooldown = 0;
            this.level = 1;
            this.durationOnField = 20;
            this.durationPush = 5;
            this.durationTime = 0;
            this.life = 1;
            this.instant = true;
            this.passive = false;
        }

        public float Duration
        {
            get
            {
                return this.duration;
            }

            // Zero or negative values are rejected with an error and the old duration is kept.
            set
            {
                if (value <= 0)
                {
                    Console.writeToConsole("Evocation's duration cant be negative or 0!", Severity.ERROR, null);
                }
                else
                {
                    this.duration = value;
                }

                // originalDurationTime is taken from the first value passed while it is still 0 or
                // below.
                if (this.originalDurationTime <= 0)
                {
                    this.originalDurationTime = value;
                }
            }
        }

        public override SkillBase createCopy()
        {
            // Duration is assigned first, so its setter can seed originalDurationTime in the copy.
            // The saved cooldowns and the recorded player are not copied.
            return new Evocation
            {
                Duration = this.Duration,
                DurationTime = this.DurationTime,
                DurationOnField = this.durationOnField,
                Cooldown = this.cooldown,
                GlobalCooldown = this.globalCooldown,
                DurationType = this.DurationType,
                Type = this.type,
                Style = this.style,
                CanCastSelf = this.canCastSelf,
                CanBroadcast = this.canBroadcast,
                CanCastOther = this.CanCastOther,
                SkillCharge = this.skillCharge,
                Instant = this.instant,
                SkillCode = this.skillCode
            };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            Console.writeToConsole("Evocation.ExecuteOnStartOverload called. Duration: " + duration, Severity.NONE, null);
            // The countdown starts from Duration, not from the constructor's durationTime of 0.
            this.durationTime = this.duration;
            myPlayer = player;
            foreach (KeyValuePair<int, SkillBase> k in player.DefaultAttributes.SkillList)
            {
                // The value is saved before being zeroed, so Expire can restore the real pre-cast
                // cooldown.
                oldGCDs.Add(k.Key, k.Value.GlobalCooldown);
                k.Value.GlobalCooldown = 0;
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
            
            if (!expired)
            {
                foreach (KeyValuePair<int, SkillBase> k in player.DefaultAttributes.SkillList)
                {
                    // Any cooldown that changes during the effect is forced back to 0 on the next
                    // step.
                    k.Value.GlobalCooldown = 0;
                }

                this.durationTime = this.durationTime - dt;

                // The countdown runs only while not expired, and expiry happens at 0 or below.
                if (this.durationTime <= 0)
                {
                    this.Expire();
                }
            }
        }

        public override void Expire()
        {
            if(myPlayer != null)
            {
                foreach (KeyValuePair<int, SkillBase> k in myPlayer.DefaultAttributes.SkillList)
                {
                    // The indexer throws KeyNotFoundException for any skill added to the list
                    // after start, because only skills present at start were saved.
                    k.Value.GlobalCooldown = oldGCDs[k.Key];
                }
            }
            base.Expire();
        }
    }
}
