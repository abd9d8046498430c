using System;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.Game
{
	/// <summary>
	/// An achievement: a name, an image, a description and the statistic conditions (AchievementItems) that must all
	/// hold to complete it. Once completed it keeps its completion date.
	/// </summary>
	public class LegacyAchievement
	{
		/// <summary>
		/// What ToString writes as the date of an achievement not completed yet: no DateTime's binary form, so
		/// Achievements.load gets the ArgumentException from DateTime.FromBinary that it reads as "not completed".
		/// </summary>
		private const long NOT_COMPLETED = long.MaxValue;

		private string name;
		private string imageUri;
		private string description;
		private bool completed;
		private DateTime? completionDate;
		private List<AchievementItem> items = new List<AchievementItem>(); // the conditions, all of which must hold

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string ImageUri
		{
			get { return imageUri; }
			set { imageUri = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public bool Completed
		{
			get { return completed; }
			set { completed = value; }
		}

		public DateTime? CompletionDate
		{
			get { return completionDate; }
			set { completionDate = value; }
		}

		public void addAchievementItem(AchievementItem item)
		{
			items.Add(item);
		}

		/// <summary>
		/// Completes the achievement when every condition holds on these statistics.
		/// </summary>
		/// <returns>True only when it has just been completed by this call.</returns>
		public bool evaluate(Statistics stat)
		{
			if (completed)
			{
				return false;
			}
			foreach (AchievementItem item in items)
			{
				if (!item.evaluate(stat))
				{
					return false;
				}
			}
			completed = true;
			completionDate = DateTime.Now;
			return true;
		}

		/// <summary>An AchievementOperator from its name in an achievement string (SMALLER, EQUALS, GREATER).</summary>
		public static AchievementOperator parseOperatorFromString(string s)
		{
			return (AchievementOperator)Enum.Parse(typeof(AchievementOperator), s.Trim());
		}

		/// <summary>The saved form that Achievements.load reads back: "name,completion date as DateTime.ToBinary()".</summary>
		public override string ToString()
		{
			long date = completed && completionDate.HasValue ? completionDate.Value.ToBinary() : NOT_COMPLETED;
			return name + "," + date;
		}
	}
}
