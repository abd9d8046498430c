/*
 * Turns a numeric skill code and level into a configured skill object. Decode picks the skill type
 * for the code and asks GetSkillParams for that code's per-level SkillParameters. It then copies
 * the float array's entries into the object's properties by fixed position, rounding those that
 * are integers. GetSkillParams chooses between a freemium and a premium set of per-skill level
 * tables by GameConfiguration.Instance.businessModel, so that configuration must exist before
 * decoding. Codes 10-13, 20-40, 70 and 90 are accepted, and the tier table groups some of them
 * into four sets of three.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp.Debug;
using AssemblyCSharp.Game;
using UnityEngine;

namespace AssemblyCSharp.Reference
{
    public static class SkillCode
    {
        /// <summary>
        /// Lists 24 codes: 10-13 and 20-40 without 23. Decode also accepts 23, 70 and 90, which are
        /// not listed here.
        /// </summary>
        public static int[] allSkillCode = { 10, 11, 12, 13, 20, 21, 22, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40 };
        /// <summary>
        /// Maps tier numbers 0 to 3 to three skill codes each. It is filled once by the static
        /// constructor and read only by getSkillsInTier.
        /// </summary>
        private static Dictionary<int, int[]> tierList;

        static SkillCode()
        {
            tierList = new Dictionary<int, int[]> { { 0, new int[3] { 20, 25, 24 } }, { 1, new int[3] { 11, 10, 12 } }, { 2, new int[3] { 22, 13, 23 } }, { 3, new int[3] { 27, 26, 21 } } };
        }


        /// <summary>
        /// Calls itself for code 26, whose parameter table names a second skill to build. Every
        /// other path makes a single GetSkillParams call.
        /// </summary>
        public static SkillBase Decode(int skillCode, int level)
        {
            // Logging happens only when _DEBUG.logSkillLoading is set, and it runs before the code
            // is checked, so invalid codes are logged too.
            if (_DEBUG.logSkillLoading)
                LogInterface.Console.writeToConsole("SkillCode: " + skillCode + "; level: " + level, Severity.NONE);
            switch (skillCode)
            {
                //Básico
                case 10:
                    // Code 10 reads six entries, [0] to [5], so its table must hold at least six
                    // values per level or indexing throws IndexOutOfRangeException. In every case
                    // SkillCharge comes from the last index read, and integer fields are rounded
                    // to the nearest int.
                    float[] duration10 = GetSkillParams(10, level).Params;
                    return new ChewingGum { SkillCode = 10, DurationPush = Mathf.RoundToInt(duration10[0]), DurationOnField = duration10[1], Cooldown = duration10[2], GlobalCooldown = duration10[3], DecreasePush = duration10[4], SkillCharge = Mathf.RoundToInt(duration10[5]), Level = level };
                case 11:
                    float[] distance11 = GetSkillParams(11, level).Params;
                    // Six entries and no push duration: [3] is Distance and [4] is Duration.
                    return new Bomb { SkillCode = 11, DurationOnField = distance11[0], Cooldown = distance11[1], GlobalCooldown = distance11[2], Distance = distance11[3], Duration = distance11[4], SkillCharge = Mathf.RoundToInt(distance11[5]), Level = level };
                case 12:
                    float[] duration12 = GetSkillParams(12, level).Params;
                    // Five entries, with [3] rounded into OriginalDurationPush rather than
                    // DurationPush.
                    return new StoneSkin { SkillCode = 12, DurationOnField = duration12[0], Cooldown = duration12[1], GlobalCooldown = duration12[2], OriginalDurationPush = Mathf.RoundToInt(duration12[3]), SkillCharge = Mathf.RoundToInt(duration12[4]), Level = level };
                case 13:
                    float[] duration13 = GetSkillParams(13, level).Params;
                    // Same five-entry layout as code 12.
                    return new TurnBack { SkillCode = 13, DurationOnField = duration13[0], Cooldown = duration13[1], GlobalCooldown = duration13[2], OriginalDurationPush = Mathf.RoundToInt(duration13[3]), SkillCharge = Mathf.RoundToInt(duration13[4]), Level = level };

                //Partner Skills
                case 20:
                    float[] duration20 = GetSkillParams(20, level).Params;
                    // Same six-entry layout as code 10, including DecreasePush at [4].
                    return new Hobble { SkillCode = 20, DurationPush = Mathf.RoundToInt(duration20[0]), DurationOnField = duration20[1], Cooldown = duration20[2], GlobalCooldown = duration20[3], DecreasePush = duration20[4], SkillCharge = Mathf.RoundToInt(duration20[5]), Level = level };
                case 21:
                    float[] duration21 = GetSkillParams(21, level).Params;
                    // Seven entries and no DurationOnField: [0] goes to DurationTime, and [3] to
                    // [5] go to the catch-up and pulling values.
                    return new HolySacriface { SkillCode = 21, DurationTime = duration21[0], Cooldown = duration21[1], GlobalCooldown = duration21[2], CatchUpTime = duration21[3], PullingMeasure = duration21[4], PullingRuin = duration21[5], SkillCharge = Mathf.RoundToInt(duration21[6]), Level = level };
                case 22:
                    float[] duration22 = GetSkillParams(22, level).Params;
                    // Seven entries: the code-10 head [0] to [3], then the speed and strength
                    // increases at [4] and [5].
                    return new Hulk { SkillCode = 22, DurationPush = Mathf.RoundToInt(duration22[0]), DurationOnField = duration22[1], Cooldown = duration22[2], GlobalCooldown = duration22[3], IncreaseSpeed = duration22[4], IncreaseStrength = duration22[5], SkillCharge = Mathf.RoundToInt(duration22[6]), Level = level };
                case 23:
                    float[] duration23 = GetSkillParams(23, level).Params;
                    // Five entries: push, field time, both cooldowns, then charge at [4].
                    return new Infection { SkillCode = 23, DurationPush = Mathf.RoundToInt(duration23[0]), DurationOnField = duration23[1], Cooldown = duration23[2], GlobalCooldown = duration23[3], SkillCharge = Mathf.RoundToInt(duration23[4]), Level = level };
                case 24:
                    float[] duration24 = GetSkillParams(24, level).Params;
                    // The longest layout, at eight entries. [6] is rounded into MaximumStacks, so
                    // a stored 2.6 gives 3 stacks.
                    return new Sprint { SkillCode = 24, DurationPush = Mathf.RoundToInt(duration24[0]), DurationOnField = duration24[1], Cooldown = duration24[2], GlobalCooldown = duration24[3], IncreaseSpeed = duration24[4], StackingTime = duration24[5], MaximumStacks = Mathf.RoundToInt(duration24[6]), SkillCharge = Mathf.RoundToInt(duration24[7]), Level = level };
                case 25:
                    float[] duration25 = GetSkillParams(25, level).Params;
                    // Five entries, in the same layout as code 23.
                    return new Stun { SkillCode = 25, DurationPush = Mathf.RoundToInt(duration25[0]), DurationOnField = duration25[1], Cooldown = duration25[2], GlobalCooldown = duration25[3], SkillCharge = Mathf.RoundToInt(duration25[4]), Level = level };
                case 26:
                    float[] duration26 = GetSkillParams(26, level).Params;
                    // Entries [4] and [5] are rounded into a skill code and level and passed back
                    // into Decode, so the nested debuff is read from the same business model's
                    // tables. If [4] does not round to a handled code, the whole call throws. For
                    // example, stored values 70.0 and 2.0 would set an Intimidation_Revenge at
                    // level 2 as DebuffToApply.
                    return new Intimidation { SkillCode = 26, DurationOnField = duration26[0], Cooldown = duration26[1], GlobalCooldown = duration26[2], OriginalDurationPush = Mathf.RoundToInt(duration26[3]), DebuffToApply = Decode(Mathf.RoundToInt(duration26[4]), Mathf.RoundToInt(duration26[5])), SkillCharge = Mathf.RoundToInt(duration26[6]), Level = level };
                case 27:
                    float[] push27 = GetSkillParams(27, level).Params;
                    // Six entries: field time, both cooldowns, DurationTime at [3], DecreasePush
                    // at [4] and charge at [5]. Code 40 shares this layout.
                    return new Alcohol { SkillCode = 27, DurationOnField = push27[0], Cooldown = push27[1], GlobalCooldown = push27[2], DurationTime = push27[3], Level = level, DecreasePush = push27[4], SkillCharge = Mathf.RoundToInt(push27[5]) };
                case 28:
                    float[] duration28 = GetSkillParams(28, level).Params;
                    // Five entries, in the same layout as codes 23 and 25.
                    return new Stop { SkillCode = 28, DurationPush = Mathf.RoundToInt(duration28[0]), DurationOnField = duration28[1], Cooldown = duration28[2], GlobalCooldown = duration28[3], SkillCharge = Mathf.RoundToInt(duration28[4]), Level = level };
                case 29:
                    float[] duration29 = GetSkillParams(29, level).Params;
                    // Six entries, in the same layout as code 10.
                    return new Blizzard { SkillCode = 29, DurationPush = Mathf.RoundToInt(duration29[0]), DurationOnField = duration29[1], Cooldown = duration29[2], GlobalCooldown = duration29[3], DecreasePush = duration29[4], SkillCharge = Mathf.RoundToInt(duration29[5]), Level = level };
                case 30:
                    float[] duration30 = GetSkillParams(30, level).Params;
                    // Five entries, in the same layout as code 28.
                    return new Fire { SkillCode = 30, DurationPush = Mathf.RoundToInt(duration30[0]), DurationOnField = duration30[1], Cooldown = duration30[2], GlobalCooldown = duration30[3], SkillCharge = Mathf.RoundToInt(duration30[4]), Level = level };
                case 31:
                    float[] duration31 = GetSkillParams(31, level).Params;
                    // Only two entries, cooldown and charge. GlobalCooldown and the duration
                    // fields are left as Preparation initializes them.
                    return new Preparation { SkillCode = 31, Cooldown = duration31[0], SkillCharge = Mathf.RoundToInt(duration31[1]), Level = level };
                case 32:
                    float[] duration32 = GetSkillParams(32, level).Params;
                    // Four entries and no durations: both cooldowns, Distance at [2] and charge at
                    // [3].
                    return new Teleport { SkillCode = 32, Cooldown = duration32[0], GlobalCooldown = duration32[1], Distance = duration32[2], SkillCharge = Mathf.RoundToInt(duration32[3]), Level = level };
                case 33:
                    float[] duration33 = GetSkillParams(33, level).Params;
                    // Seven entries: [3] feeds NegativeCD, and [4] and [5] are rounded into the
                    // minimum and maximum proc counts.
                    return new Lucky { SkillCode = 33, Cooldown = duration33[0], GlobalCooldown = duration33[1], Duration = duration33[2], NegativeCD = duration33[3], MinProccNumber = Mathf.RoundToInt(duration33[4]), MaxProccNumber = Mathf.RoundToInt(duration33[5]), SkillCharge = Mathf.RoundToInt(duration33[6]), Level = level };
                case 34:
                    float[] duration34 = GetSkillParams(34, level).Params;
                    // Three entries and no GlobalCooldown: cooldown, Duration and charge.
                    return new Evocation { SkillCode = 34, Cooldown = duration34[0], Duration = duration34[1], SkillCharge = Mathf.RoundToInt(duration34[2]), Level = level };
                case 35:
                    float[] duration35 = GetSkillParams(35, level).Params;
                    // Four entries: both cooldowns, DurationTime at [2] and charge at [3].
                    return new Steroid { SkillCode = 35, Cooldown = duration35[0], GlobalCooldown = duration35[1], DurationTime = duration35[2], SkillCharge = Mathf.RoundToInt(duration35[3]), Level = level };
                case 36:
                    float[] duration36 = GetSkillParams(36, level).Params;
                    // Four entries, opening with [0] rounded into OriginalDurationPush before the
                    // cooldowns.
                    return new SpellReflect { SkillCode = 36, OriginalDurationPush = Mathf.RoundToInt(duration36[0]), Cooldown = duration36[1], GlobalCooldown = duration36[2], SkillCharge = Mathf.RoundToInt(duration36[3]), Level = level };
                case 37:
                    float[] duration37 = GetSkillParams(37, level).Params;
                    // Six entries and no DurationOnField: [3] is rounded into TrapMeasure and [4]
                    // is GhostDistance.
                    return new Ghost { SkillCode = 37, DurationPush = Mathf.RoundToInt(duration37[0]), Cooldown = duration37[1], GlobalCooldown = duration37[2], TrapMeasure = Mathf.RoundToInt(duration37[3]), GhostDistance = duration37[4], SkillCharge = Mathf.RoundToInt(duration37[5]), Level = level };
                case 38:
                    float[] duration38 = GetSkillParams(38, level).Params;
                    // Six entries: both cooldowns, Distance, LassoTravelingTime, Duration and
                    // charge.
                    return new Lasso { SkillCode = 38, Cooldown = duration38[0], GlobalCooldown = duration38[1], Distance = duration38[2], LassoTravelingTime = duration38[3], Duration = duration38[4], SkillCharge = Mathf.RoundToInt(duration38[5]), Level = level };
                case 39:
                    float[] duration39 = GetSkillParams(39, level).Params;
                    // Five entries, the code-38 layout without the travel time.
                    return new Rocket { SkillCode = 39, Cooldown = duration39[0], GlobalCooldown = duration39[1], Distance = duration39[2], Duration = duration39[3], SkillCharge = Mathf.RoundToInt(duration39[4]), Level = level };
                case 40:
                    float[] duration40 = GetSkillParams(40, level).Params;
                    // Six entries, in the same layout as code 27.
                    return new Flashbang { SkillCode = 40, DurationOnField = duration40[0], Cooldown = duration40[1], GlobalCooldown = duration40[2], DurationTime = duration40[3], Level = level, DecreasePush = duration40[4], SkillCharge = Mathf.RoundToInt(duration40[5]) };
                
                // Buffs/Debuffs
                case 70:
                    float[] duration70 = GetSkillParams(70, level).Params;
                    // Seven entries: field time, both cooldowns, rounded OriginalDurationPush,
                    // Slow at [4], SpeedDebuff at [5] and charge at [6].
                    return new Intimidation_Revenge { SkillCode = 70, DurationOnField = duration70[0], Cooldown = duration70[1], GlobalCooldown = duration70[2], OriginalDurationPush = Mathf.RoundToInt(duration70[3]), Slow = duration70[4], SpeedDebuff = duration70[5], SkillCharge = Mathf.RoundToInt(duration70[6]), Level = level };
                
                // Traps
                case 90:
                    float[] duration90 = GetSkillParams(90, level).Params;
                    // Cooldowns are fixed at 0 instead of being read from the table, which needs
                    // only two entries: field time and charge.
                    return new GeneralTrap { SkillCode = 90, DurationOnField = duration90[0], Cooldown = 0, GlobalCooldown = 0, SkillCharge = Mathf.RoundToInt(duration90[1]), Level = level };
                    
                default:
                    // Unhandled codes fail here before any table lookup, so the default in the
                    // GetSkillParams helpers is reached only by direct callers.
                    throw new Exception("Invalid skill code: " + skillCode);
            }
        }

        /// <summary>
        /// Uses level 1 when no level is given. Returns null when businessModel is neither Freemium
        /// nor Premium, since neither branch runs.
        /// </summary>
        public static SkillParameters GetSkillParams(int skillCode, int skillLevel = 1)
        {
            SkillParameters result = null;
            if (GameConfiguration.Instance.businessModel == GameConfiguration.BusinessModel.Freemium)
            {
                result = GetSkillParams_FreemiumVersion(skillCode, skillLevel);
            }
            else if (GameConfiguration.Instance.businessModel == GameConfiguration.BusinessModel.Premium)
            {
                result = GetSkillParams_PremiumVersion(skillCode, skillLevel);
            }
            return result;
        }

        /// <summary>
        /// Forwards each code to its freemium per-skill table class. The case list matches
        /// Decode's, and unknown codes throw.
        /// </summary>
        private static SkillParameters GetSkillParams_FreemiumVersion(int skillCode, int skillLevel)
        {
            switch (skillCode)
            {
                case 10:
                    return SkillLevel_ChewingGum.GetSkillParams(skillLevel);
                case 11:
                    return SkillLevel_Bomb.GetSkillParams(skillLevel);
                case 12:
                    return SkillLevel_StoneSkin.GetSkillParams(skillLevel);
                case 13:
                    return SkillLevel_TurnBack.GetSkillParams(skillLevel);

                case 20:
                    return SkillLevel_Hobble.GetSkillParams(skillLevel);
                case 21:
                    return SkillLevel_HolySacriface.GetSkillParams(skillLevel);
                case 22:
                    return SkillLevel_Hulk.GetSkillParams(skillLevel);
                case 23:
                    return SkillLevel_Infection.GetSkillParams(skillLevel);
                case 24:
                    return SkillLevel_Sprint.GetSkillParams(skillLevel);
                case 25:
                    return SkillLevel_Stun.GetSkillParams(skillLevel);
                case 26:
                    return SkillLevel_Intimidation.GetSkillParams(skillLevel);
                case 27:
                    return SkillLevel_Alcohol.GetSkillParams(skillLevel);
                case 28:
                    return SkillLevel_Stop.GetSkillParams(skillLevel);
                case 29:
                    return SkillLevel_Blizzard.GetSkillParams(skillLevel);
                case 30:
                    return SkillLevel_Fire.GetSkillParams(skillLevel);
                case 31:
                    return SkillLevel_Preparation.GetSkillParams(skillLevel);
                case 32:
                    return SkillLevel_Teleport.GetSkillParams(skillLevel);
                case 33:
                    return SkillLevel_Lucky.GetSkillParams(skillLevel);
                case 34:
                    return SkillLevel_Evocation.GetSkillParams(skillLevel);
                case 35:
                    return SkillLevel_Steroid.GetSkillParams(skillLevel);
                case 36:
                    return SkillLevel_SpellReflect.GetSkillParams(skillLevel);
                case 37:
                    return SkillLevel_Ghost.GetSkillParams(skillLevel);
                case 38:
                    return SkillLevel_Lasso.GetSkillParams(skillLevel);
                case 39:
                    return SkillLevel_Rocket.GetSkillParams(skillLevel);
                case 40:
                    return SkillLevel_Flashbang.GetSkillParams(skillLevel);

                // buffs/debuffs
                case 70:
                    return SkillLevel_IntimidationRevenge.GetSkillParams(skillLevel);

                // traps
                case 90:
                    return SkillLevel_GeneralTrap.GetSkillParams(skillLevel);

                default:
                    throw new Exception("Invalid skill code: " + skillCode);
            }
        }

        /// <summary>
        /// Covers the same code set as the freemium version, mapped to the premium table classes. A
        /// new skill therefore needs a case in Decode and in both of these switches.
        /// </summary>
        private static SkillParameters GetSkillParams_PremiumVersion(int skillCode, int skillLevel)
        {
            switch (skillCode)
            {
                case 10:
                    return SkillLevel_ChewingGum_premium.GetSkillParams(skillLevel);
                case 11:
                    return SkillLevel_Bomb_premium.GetSkillParams(skillLevel);
                case 12:
                    return SkillLevel_StoneSkin_premium.GetSkillParams(skillLevel);
                case 13:
                    return SkillLevel_TurnBack_premium.GetSkillParams(skillLevel);

                case 20:
                    return SkillLevel_Hobble_premium.GetSkillParams(skillLevel);
                case 21:
                    return SkillLevel_HolySacriface_premium.GetSkillParams(skillLevel);
                case 22:
                    return SkillLevel_Hulk_premium.GetSkillParams(skillLevel);
                case 23:
                    return SkillLevel_Infection_premium.GetSkillParams(skillLevel);
                case 24:
                    return SkillLevel_Sprint_premium.GetSkillParams(skillLevel);
                case 25:
                    return SkillLevel_Stun_premium.GetSkillParams(skillLevel);
                case 26:
                    return SkillLevel_Intimidation_premium.GetSkillParams(skillLevel);
                case 27:
                    return SkillLevel_Alcohol_premium.GetSkillParams(skillLevel);
                case 28:
                    return SkillLevel_Stop_premium.GetSkillParams(skillLevel);
                case 29:
                    return SkillLevel_Blizzard_premium.GetSkillParams(skillLevel);
                case 30:
                    return SkillLevel_Fire_premium.GetSkillParams(skillLevel);
                case 31:
                    return SkillLevel_Preparation_premium.GetSkillParams(skillLevel);
                case 32:
                    return SkillLevel_Teleport_premium.GetSkillParams(skillLevel);
                case 33:
                    return SkillLevel_Lucky_premium.GetSkillParams(skillLevel);
                case 34:
                    return SkillLevel_Evocation_premium.GetSkillParams(skillLevel);
                case 35:
                    return SkillLevel_Steroid_premium.GetSkillParams(skillLevel);
                case 36:
                    return SkillLevel_SpellReflect_premium.GetSkillParams(skillLevel);
                case 37:
                    return SkillLevel_Ghost_premium.GetSkillParams(skillLevel);
                case 38:
                    return SkillLevel_Lasso_premium.GetSkillParams(skillLevel);
                case 39:
                    return SkillLevel_Rocket_premium.GetSkillParams(skillLevel);
                case 40:
                    return SkillLevel_Flashbang_premium.GetSkillParams(skillLevel);

                // buffs/debuffs
                case 70:
                    return SkillLevel_IntimidationRevenge_premium.GetSkillParams(skillLevel);

                // traps
                case 90:
                    return SkillLevel_GeneralTrap_premium.GetSkillParams(skillLevel);

                default:
                    throw new Exception("Invalid skill code: " + skillCode);
            }
        }

        /// <summary>
        /// Only tiers 0 to 3 exist, and any other value throws KeyNotFoundException. The stored
        /// array itself is returned, so writing into it changes the tier for every later caller.
        /// </summary>
        public static int[] getSkillsInTier(int tier)
        {
            return tierList[tier];
        }
    }
}
