/*
 * Gives the caster instant defence for a short time. Start sets InstantDefense on the player; each
 * time update subtracts the step from durationTime, and once it reaches zero the flag is cleared
 * and the skill expires, after 0.5 s with the defaults.
 */
using System;
using UnityEngine;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Steroid skill.
    /// </summary>
    public class Steroid : SkillBase
    {
        //_________
        // Methods
        //---------

        public Steroid()
        {
            Type = SkillType.DEFENSE;
            
            DurationType = SkillDurationType.TIME_BASED;
            Instant = false;

            durationTime = 0.5f;
            CanCastSelf = true;
            CanBroadcast = false;
            CanCastOther = false;

            cooldown = 3f;
            globalCooldown = 0f;
            level = 1;
            durationOnField = 20;
            durationPush = 5;
            durationTime = 0.5f;
            life = 1;
            instant = false;
            passive = false;
        }


        //_____________________________
        // Overriden interface methods
        //-----------------------------

        /// <summary>
        /// Copies itself.
        /// </summary>
        /// <returns>The new copied object.</returns>
        public override SkillBase createCopy()
        {
            // durationTime is copied as it stands, so a copy made while the skill runs starts with
            // only the remaining time.
            return new Steroid
            {
                DurationOnField = durationOnField,
                Cooldown = cooldown,
                GlobalCooldown = globalCooldown,
                DurationTime = durationTime,
                OriginalDurationTime = originalDurationTime,
                DurationType = DurationType,
                Type = type,
                Style = style,
                CanCastSelf = canCastSelf,
                CanBroadcast = canBroadcast,
                CanCastOther = CanCastOther,
                SkillCharge = skillCharge,
                Instant = instant,
                SkillCode = skillCode
            };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            // Neither this method nor the time update calls the base overload; in this class the
            // effect is just this flag.
            player.InstantDefense = true;
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            durationTime -= dt;
            // With 0.5 s and 0.2 s steps, the skill expires on the third update, when the
            // remainder reaches -0.1.
            if (durationTime <= 0)
            {
                player.InstantDefense = false;
                Expire();
            }
        }
    }
}
