using System.Collections.Generic;

namespace AssemblyCSharp.Game
{
	public class SkillStates
	{
		Dictionary<int, float> actualCooldownList = new Dictionary<int, float>();
		Dictionary<int, float> lastTotalCooldownList = new Dictionary<int, float>();
		public Dictionary<int, float> ActualCooldowns {
			get {
				return this.actualCooldownList;
			}
		}

		public SkillStates()
		{
		}
		/// <summary>
		/// Gets the codes of the skills.
		/// </summary>
		/// <value>The skill codes.</value>
		public IEnumerable<int> SkillCodes {
			get {
				// The keys are returned as a copy. This lets the loops below write
				// actualCooldownList[key] without changing a dictionary that is being enumerated.
				// addSkill always adds the same key to both dictionaries, so the two counts match.
				int[] keys = new int[this.actualCooldownList.Count];
				this.lastTotalCooldownList.Keys.CopyTo(keys, 0);
				return keys;
			}
		}

		
		/// <summary>
		/// Gets the <see cref="AssemblyCSharp.Game.SkillStates"/> cooldown with the specified skillCode.
		/// </summary>
		/// <param name="skillCode">Skill code.</param>
		public float[] this[int skillCode] {
			get {
				// The result is {remaining cooldown, last total cooldown}. An unknown code throws
				// KeyNotFoundException.
				return new float[]{this.actualCooldownList[skillCode], this.lastTotalCooldownList[skillCode]};
			}
		}
		/// <summary>
		/// Felvesz egy skillt a megadott alap cooldown-nal.
		/// </summary>
		public void	addSkill(int skillCode, float defaultCooldown = 0)
		{
			// A duplicate code throws ArgumentException before either dictionary changes. A total
			// of zero or less is stored as 1, so every total written in this class stays positive.
			this.actualCooldownList.Add(skillCode, defaultCooldown);
			if (defaultCooldown > 0)
				this.lastTotalCooldownList.Add (skillCode, defaultCooldown);
			else
				this.lastTotalCooldownList.Add (skillCode, 1);
		}

		public void clearCooldowns()
		{
			foreach (int key in SkillCodes) {
				this.actualCooldownList[key] = 0;
			}
		}

		public void addCooldowns(float value)
		{
			foreach (int key in SkillCodes) {
				// setCooldown only ever raises a value, so a negative value here changes nothing.
				// For example, with 3 remaining, addCooldowns(-1) calls setCooldown(key, 2), and 3
				// < 2 is false.
				this.setCooldown(key, this.actualCooldownList[key] + value);
			}
		}


		public void decreaseCooldownsExceptOne(int skillCode, float cdValue)
		{
			foreach (int key in SkillCodes) {
				if (key != skillCode) {
					// This clamps at zero and leaves the last total untouched.
					this.actualCooldownList [key] -= cdValue;
					if (actualCooldownList [key] < 0)
						actualCooldownList [key] = 0;
				}
			}
		}
		/// <summary>
		/// Sets the cooldown to a given value.
		/// </summary>
		/// <param name="skillCode">Skill code.</param>
		/// <param name="cdValue">Cd value.</param>
		public void setCooldown( int skillCode, float cdValue)
		{
			// This only raises the cooldown, and the total is updated only when the raise happens.
			// With 2 remaining, a value of 5 gives remaining 5 and total 5, while a later value of
			// 1 does nothing.
			if (this.actualCooldownList[skillCode] < cdValue)
			{
				this.actualCooldownList [skillCode] = cdValue;
				if (cdValue > 0)
					this.lastTotalCooldownList [skillCode] = cdValue;
				else
					this.lastTotalCooldownList [skillCode] = 1;
			}
		}
		/// <summary>
		/// Gyorsit
		/// </summary>
		/// <param name="skillCode">Skill code.</param>
		/// <param name="cdValue">Cd value.</param>
		public void decreaseCooldown( int skillCode, float cdValue)
		{
			// This assigns unconditionally with no clamp, unlike setCooldown. A negative cdValue
			// stays negative, so IsSkillOnCoolDown reports false.
			this.actualCooldownList [skillCode] = cdValue;
			if (cdValue > 0)
				this.lastTotalCooldownList [skillCode] = cdValue;
			else
				this.lastTotalCooldownList [skillCode] = 1;
		}
		/// <summary>
		/// Megvizsgalja hogy egy adott skill cooldownban van e.
		/// </summary>
		/// <returns><c>true</c>, if skill on cool down was ised, <c>false</c> othere.</returns>
		/// <param name="skillCode">Skill code.</param>
		public bool IsSkillOnCoolDown (int skillCode)
		{
			// Only a positive remaining value counts as being on cooldown.
			return this.actualCooldownList [skillCode] > 0 ? true : false;
		}
		
		/// <summary>
		/// Megvizsgalja hogy bármelyik skill cooldownban van e.
		/// </summary>
		/// <returns><c>true</c>, if any skill spooling was ised, <c>false</c> othere.</returns>
		public bool IsAnySkillOnCoolDown ()
		{
			foreach (KeyValuePair<int, float> kvp in this.actualCooldownList) {
				if (kvp.Value > 0) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// StepTime
		/// </summary>
		/// <param name="dt">Dt.</param>
		public void StepTime (float dt)
		{
			foreach (int key in SkillCodes) {
				// Remaining time is clamped at zero. For example, 0.3 remaining with dt 0.5 leaves
				// 0, not -0.2.
				this.actualCooldownList [key] -= dt;
				if (this.actualCooldownList [key] < 0)
					this.actualCooldownList [key] = 0;
			}
		}
	}
}
