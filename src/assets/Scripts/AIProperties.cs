/*
 * Holds per-bot AI tuning values as public Inspector fields: pumping range, defense and reaction
 * timing, mentality, skill and attribute point allocation, preference arrays, banana and arcade
 * parameters, and switches for each kind of AI action. It contains no logic of its own.
 */
using UnityEngine;
using AssemblyCSharp.Game;

public class AIProperties : MonoBehaviour
{
    public float pumpingMin = 5, pumpingMax = 10;
    public float lostPumpByDefensePercent = 10, reakcionTimeMeanwhileDefense = 1000;
    public Mentality mentality;
    /// <summary>
    /// skillPoints has no initializer, so it is 0 unless set in the Inspector or elsewhere.
    /// </summary>
    public int numberOfSkills = 4, skillPoints;
    public int[] skillList;
    public int[] skillDistribution;

    public int attributePoints;
    public int[] attributeDistribution;
    public int reserveDexterityPoints;

    public int[] skillUsePreference;
    public int[] targetSelectPreference;

    public float timeToBananaOriginal, rangeToBanana;
    public float timeToWait, arcadeDifficulity, arcadeDistance, arcadeMinimumSpeedForce;

    public bool enableAIActions = true, enableSkillUse = true, enableDefense = true;
    public bool enableBananaUse = true, enablePumping = true, enableArcadeMode = true;
    public float reakcionTimeMin, reakcionTimeMax;
    public float tierMax;

    //Needed so that the AI bots can be manually set to particular structures
    public bool setManualAISkills = false;
}
