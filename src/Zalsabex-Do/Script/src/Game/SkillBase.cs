using UnityEngine;
using System;
using AssemblyCSharp.View.Skills;
using AssemblyCSharp.Game;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.Game
{
	/// <summary>
	/// Minden skill alaposztalya.
	/// </summary>
	public class SkillBase
	{
		/// <summary>
		/// Delegalt, amit a kesobbiekben minden egyes skill aktivalasakor, lejartakor meghivunk
		/// </summary>
		public delegate void skillEventDelegate(SkillBase sender);
		public delegate void skillSpecialEvent(SkillBase sender);
		/// <summary>
		/// Skill tipusa
		/// </summary>
		protected SkillType type;
		protected SkillStyle style;
		/// <summary>
		/// Skill lejarolt?
		/// </summary>
		protected bool expired;
		/// <summary>
		/// Lehet-e broadcastelni
		/// </summary>
		protected bool canBroadcast;
		/// <summary>
		/// Lehet-e castolni magunkra
		/// </summary>
		protected bool canCastSelf;
		/// <summary>
		/// Lehet-e castolni masikra
		/// </summary>
		protected bool canCastOther;
		/// <summary>
		/// Cooldown
		/// </summary>
		protected float cooldown;
		protected float globalCooldown;
		/// <summary>
		/// Player id - aki castolta
		/// </summary>
		protected int castingPlayerId;

		protected float requiredDexterityPoints;
		protected SnailAttribute castingPlayerAttribute;

		public event skillEventDelegate OnSkillActivated;
		public event skillEventDelegate OnSkillExpired;
		public event skillSpecialEvent OnskillSpecialEvent;

		protected int level;
		protected int skillCode;
		protected int skillCharge;
		protected int durationPush;
		protected float durationTime;
		protected int originalDurationPush;
		protected bool suspended;
		protected float suspendTime;
		protected float suspendPush;
		protected bool instant;
		protected bool passive;
		protected int life;
		private SkillDurationType durationType = SkillDurationType.PASSIVE;
		protected float durationOnField = 20f;
		/// <summary>
		/// -1 means no original duration has been recorded yet. The DurationTime setter fills it
		/// in.
		/// </summary>
		protected float originalDurationTime = -1f;
		private float position;
		private SkillViewBase view;

		public SkillDurationType DurationType {
			get {
				return this.durationType;
			}
			set {
				this.durationType = value;
			}
		}

		public bool Instant {
			get {
				return this.instant;
			}
			set {
				this.instant = value;
			}
		}

		public bool Passive {
			get {
				return this.passive;
			}
			set {
				this.passive = value;
			}
		}

		public float SuspendPush {
			get {
				return this.suspendPush;
			}
			set {
				this.suspendPush = value;
			}
		}

		public float SuspendTime {
			get {
				return this.suspendTime;
			}
			set {
				this.suspendTime = value;
			}
		}

		public bool Suspended {
			get {
				return this.suspended;
			}
			set {
				this.suspended = value;
			}
		}

		public int Level {
			get {
				return this.level;
			}
			set {
				this.level = value;
			}
		}

		public int SkillCharge {
			get {
				return this.skillCharge;
			}
			set {
				this.skillCharge = value;
			}
		}

		public float DurationTime {
			get {
				return this.durationTime;
			}
			set {
				this.durationTime = value;
				// The first positive value written becomes the original duration, and later writes
				// leave it alone. originalDurationTime starts at -1, so setting 5 and then 3
				// leaves it at 5. A value of zero or less is copied too, but gets replaced by the
				// next write.
				if ( this.originalDurationTime <= 0 )
					this.originalDurationTime = value;
			}
		}

		public float OriginalDurationTime {
			get {
				return this.originalDurationTime;
			}
			set {
				this.originalDurationTime = value;
			}
		}

		public int Life {
			get {
				return this.life;
			}
			set {
				this.life = value;
			}
		}

		public float Position {
			get {
				return this.position;
			}
			set {
				this.position = value;
			}
		}
        
		public int DurationPush {
			get {
				return this.durationPush;
			}
			set {
				this.durationPush = value;
			}
		}

		public int OriginalDurationPush {
			get {
				return this.originalDurationPush;
			}
			set {
				this.originalDurationPush = value;
			}
		}

		public float DurationOnField {
			get {
				return this.durationOnField;
			}
			set {
				this.durationOnField = value;
			}
		}

		/// <summary>
		/// Skill tipusanak lekerdezese, es beallitasa
		/// </summary>
		public SkillType Type {
			get {
				return this.type;
			}
			set {
				this.type = value;
			}
		}

		public SkillStyle Style {
			get {
				return this.style;
			}
			set {
				this.style = value;
			}
		}

		/// <summary>
		/// Lehet-e saját magunkra hasznalni a skillt.
		/// </summary>
		/// <value><c>true</c> if this instance can cast self; otherwise, <c>false</c>.</value>
		public bool CanCastSelf {
			get {
				return this.canCastSelf;
			}
			set {
				this.canCastSelf = value;
			}
		}

		/// <summary>
		/// Broadcastelheto-e a skill.
		/// </summary>
		/// <value><c>true</c> if this instance can broadcast; otherwise, <c>false</c>.</value>
		public bool CanBroadcast {
			get {
				return this.canBroadcast;
			}
			set {
				this.canBroadcast = value;
			}
		}
		/// <summary>
		/// Lehet-e más játékosra hasznalni.
		/// </summary>
		/// <value><c>true</c> if this instance can cast other; otherwise, <c>false</c>.</value>
		public bool CanCastOther {
			get {
				return this.canCastOther;
			}
			set {
				this.canCastOther = value;
			}
		}

		/// <summary>
		/// Player ID-ja aki castolta
		/// </summary>
		/// <value>The casting player id.</value>
		public int CastingPlayerId {
			get {
				return this.castingPlayerId;
			}
			set {
				this.castingPlayerId = value;
			}
		}

		public float RequiredDexterityPoints {
			get {
				return this.requiredDexterityPoints;
			}
			set {
				this.requiredDexterityPoints = value;
			}
		}

		/// <summary>
		/// A skill cooldown-ja.
		/// </summary>
		/// <value>The cooldown.</value>
		public float Cooldown {
			get {
				return this.cooldown;
			}
			set {
				this.cooldown = value;
			}
		}

		public float GlobalCooldown {
			get {
				return this.globalCooldown;
			}
			set {
				this.globalCooldown = value;
			}
		}

		/// <summary>
		/// Skill kodja
		/// </summary>
		/// <value>The skill code.</value>
		public int SkillCode {
			get {
				return this.skillCode;
			}
			set {
				this.skillCode = value;
			}
		}

		public SkillViewBase View {
			get {
				return this.view;
			}
			set {
				this.view = value;
			}
		}

		//-----------------------
		
		/// <summary>
		/// Skill lejaratasa.
		/// </summary>
		public virtual void Expire()
		{
			// The expired flag makes this idempotent, so OnSkillExpired fires at most once per
			// instance.
			if (!expired)
			{
				expired = true;
				if ( OnSkillExpired != null )
					OnSkillExpired( this );

				if ( _DEBUG.logSkillUsage ) {
					string message = this.ToString() + " expired";
					LogInterface.Console.writeToConsole( message );
				}
			}
		}

		/// <summary>
		/// Skill alap parameterek kiirasara szolgal
		/// </summary>
		public virtual void setParameters(SnailAttribute sAttr)
		{
			// Overrides that don't call base leave castingPlayerAttribute unset.
			this.castingPlayerAttribute = sAttr;
		}

		protected virtual void FightOverload(SkillBase otherSkill)
		{
			
		}
		
		/// <summary>
		/// Fight
		/// </summary>
		/// <param name="otherSkill">Other skill.</param>
		
		public void Fight(SkillBase otherSkill)
		{
			// A suspended skill does not fight, and FightOverload is not called at all.
			if (!suspended)
				this.FightOverload(otherSkill);
		}

		/// <summary>
		/// Megmondja hogy a skill lejart-e
		/// </summary>
		/// <returns><c>true</c>, ha lejart, <c>false</c> ha nem.</returns>
		public bool IsExpired ()
		{
			return expired;
		}

		public virtual SkillBase createCopy ()
		{
			// The base class always throws. Any skill type that gets copied must override this.
			throw new System.Exception("Ez sosem hivodhat meg...");
		}

		protected virtual void ExecuteTimeOverload(Player player, float dt)
		{
			// Either counter below zero expires the skill, but reaching exactly zero does not. An
			// override that skips base never expires through this path.
			if (this.durationPush < 0)
				this.Expire();

			if (this.durationTime < 0)
				this.Expire();
		}

		public void ExecuteTime(Player player, float dt)
		{
			// Time does not advance for a suspended skill, so neither counter is checked for
			// expiry.
			if (!suspended)
				this.ExecuteTimeOverload(player, dt);
		}

		protected virtual void ExecuteOnStartOverload (Player player)
		{
			if (_DEBUG.logSkillUsage) {
				string message = this.ToString() + ".ExecuteOnStartOverload called. ";
				message += "Casting PlayerId: " + this.castingPlayerId.ToString() + "; ";
				message += "Target PlayerId: " + player.Id.ToString();
				LogInterface.Console.writeToConsole( message );
			}
		}
		/// <summary>
		/// Execute skill when started
		/// </summary>
		/// <param name="player">Player.</param>
		public void ExecuteOnStart (Player player)
		{
			// While suspended, neither the start logic runs nor OnSkillActivated fires. The event
			// always fires after the overload.
			if (!this.suspended) {
				this.ExecuteOnStartOverload (player);
				if ( this.OnSkillActivated != null ) {
					this.OnSkillActivated( this );
				}
			}
		}

		protected virtual void ExecuteOnPushOverload(Player p)
		{
			
		}

		/// <summary>
		/// Execute skill when it is pushed
		/// </summary>
		/// <param name="p">P.</param>
		public void ExecuteOnPush(Player p)
		{
			// Pushes are ignored while the skill is suspended.
			if (!this.suspended)
				this.ExecuteOnPushOverload(p);
		}

		/// <summary>
		/// p must not be null, because its Id is read here.
		/// </summary>
		public virtual bool canAICastSkill(Player p)
		{
			// A skill AI altal is kasztolhato-e?
			if (!this.canCastSkill(p.Id))
				return false;
			return true;
		}



		public virtual bool canCastSkill(int player_id)
		{
			return true;
		}

		public virtual void CalculateRemainingTime(float power)
		{
			
		}

		public virtual float GetPower()
		{
			return 0;
		}

		/// <summary>
		/// Execute skill as defense
		/// </summary>
		/// <param name="p">P.</param>
		public virtual void ExecuteOnDefense(Player p)
		{
			
		}

		public override string ToString()
		{
			// This strips the first 20 characters of the full type name, which is the length of
			// "AssemblyCSharp.Game.". So AssemblyCSharp.Game.SkillBase becomes SkillBase. A type
			// name shorter than 20 characters throws ArgumentOutOfRangeException.
			return this.GetType().ToString().Remove(0, 20);
		}

		// Meghivni kell a specialEvent hivast, ha specialEvent tortenik.
		// Specialis skill opkal.
		protected void CastSpecialEvent() {
			if ( this.OnskillSpecialEvent != null ) {
				this.OnskillSpecialEvent( this );
			}
		}
	}
}
