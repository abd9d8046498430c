/*
 * Holds the tuning values for a computer-controlled player: preference arrays, reaction-time
 * bounds, arcade-mode distance and speed values, feature switches and boss identity. Every value
 * is a plain field behind a read-write property with no checks, so callers are responsible for
 * ranges and array contents. Clone builds an independent copy, duplicating both preference arrays
 * so element changes in one instance never reach the other. ToString lists most of the settings
 * for logging; the arrays appear there by their type name, not their elements.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Game;

/// <summary>
/// Contains information about a bot. It is used by the ServerBot and the AISkirmish.
/// </summary>
public class AIInfo : ICloneable {
	#region private vars
	
	private Mentality mentality;
	/// <summary>
	/// Either preference array may be null; Clone copies it only when it is set and otherwise
	/// leaves the clone's array null.
	/// </summary>
	private int[] skillUsePreference;
	private int[] targetSelectPreference;
	
	private float lostPumpByDefense;
	
	/// <summary>
	/// Nothing enforces reactionTimeMin &lt;= reactionTimeMax; the pair is stored exactly as given.
	/// </summary>
	private float reactionTimeMin;
	private float reactionTimeMax;
	private float reactionTimeMeanwhileDefense;
	
	private int arcadeDistance;
	private float arcadeModeSpeedModifier;
	
	private bool enableSkillUse;
	private bool enableDefense;
	private bool enableArcadeMode;
	
	private bool isBoss;
	private int bossID;
	
	private float arcadeMinimumSpeedForce;
	
	/// <summary>
	/// Copied by Clone but not included in ToString.
	/// </summary>
	private float timeToWait;
	#endregion
	
	#region constructor
	public AIInfo () { }
	#endregion
	
	#region Getter & Setter
	public Mentality Mentality { get { return this.mentality; } set { this.mentality = value; } }
	public int[] SkillUsePreference { get { return this.skillUsePreference; } set { this.skillUsePreference = value; } }
	public int[] TargetSelectPreference { get { return this.targetSelectPreference; } set { this.targetSelectPreference = value; } }
	public float LostPumpByDefense { get { return this.lostPumpByDefense; } set { this.lostPumpByDefense = value; } }
	public float TimeToWait { get { return this.timeToWait; } set { this.timeToWait = value; } }
	public float ArcadeMinimumSpeedForce { get { return this.arcadeMinimumSpeedForce; } set { this.arcadeMinimumSpeedForce = value; } }
	public float ReactionTimeMin { get { return this.reactionTimeMin; } set { this.reactionTimeMin = value; } }
	public float ReactionTimeMax { get { return this.reactionTimeMax; } set { this.reactionTimeMax = value; } }
	public float ReactionTimeMeanwhileDefense { get { return this.reactionTimeMeanwhileDefense; } set { this.reactionTimeMeanwhileDefense = value; } }
	public int ArcadeDistance { get { return this.arcadeDistance; } set { this.arcadeDistance = value; } }
	public float ArcadeModeSpeedModifier { get { return this.arcadeModeSpeedModifier; } set { this.arcadeModeSpeedModifier = value; } }
	public bool EnableSkillUse { get { return this.enableSkillUse; } set { this.enableSkillUse = value; } }
	public bool EnableDefense { get { return this.enableDefense; } set { this.enableDefense = value; } }
	public bool EnableArcadeMode { get { return this.enableArcadeMode; } set { this.enableArcadeMode = value; } }
	public bool IsBoss { get { return this.isBoss; } set { this.isBoss = value; } }
	public int BossID { get { return this.bossID; } set { this.bossID = value; } }
	#endregion
	
	#region	object overridings
	public override string ToString ()
	{
		return string.Format ("[AIInfo: Mentality={0}, SkillUsePreference={1}, TargetSelectPreference={2}, LostPumpByDefense={3}, ReactionTimeMin={4}, ReactionTimeMax={5}, ReactionTimeMeanwhileDefense={6}, ArcadeDistance={7}, ArcadeModeSpeedModifier={8}, EnableSkillUse={9}, EnableDefense={10}, EnableArcadeMode={11}, IsBoss={12}, BossID={13}, arcadeMinimumSpeedForce={14}]", Mentality, SkillUsePreference, TargetSelectPreference, LostPumpByDefense, ReactionTimeMin, ReactionTimeMax, ReactionTimeMeanwhileDefense, ArcadeDistance, ArcadeModeSpeedModifier, EnableSkillUse, EnableDefense, EnableArcadeMode, IsBoss, BossID, arcadeMinimumSpeedForce);
	}
	#endregion

	#region Cloneable interface
	/// <summary>
	/// The object initializer copies every scalar through the property setters; the two arrays are
	/// handled afterwards because they need their own copies.
	/// </summary>
	public object Clone ()
	{
		AIInfo clone = new AIInfo () {
			Mentality = this.mentality,
			LostPumpByDefense = this.lostPumpByDefense,
			ReactionTimeMin = this.reactionTimeMin,
			ReactionTimeMax = this.reactionTimeMax,
			ReactionTimeMeanwhileDefense = this.reactionTimeMeanwhileDefense,
			ArcadeDistance = this.arcadeDistance,
			ArcadeModeSpeedModifier = this.arcadeModeSpeedModifier,
			EnableSkillUse = this.enableSkillUse,
			EnableDefense = this.enableDefense,
			EnableArcadeMode = this.enableArcadeMode,
			IsBoss = this.isBoss,
			BossID = this.bossID,
			ArcadeMinimumSpeedForce = this.arcadeMinimumSpeedForce,
			TimeToWait = this.timeToWait
		};
		// The null check avoids calling Clone on a missing array; for an int[] the shallow Clone
		// already yields fully separate element values.
		if (this.skillUsePreference != null) {
			clone.skillUsePreference = this.skillUsePreference.Clone() as int[];
        }
		if (this.targetSelectPreference != null) {
			clone.targetSelectPreference = this.targetSelectPreference.Clone() as int[];
		} 
		return clone;
	}
	#endregion
}
