/*
 * Static reference data for the Turn Back skill. Per-level parameter arrays and rank texts are
 * filled on the first GetSkillParams call and merged into a SkillParameters object whose
 * MaximumLevel is always 1 and Tier always 2.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
	public static class SkillLevel_TurnBack
	{
		private const string NAME = "Turn Back";
		private const int TIER = 2;
		private const int MAXIMUM_LEVEL = 1;
		private const string STORY = "Confuses the target snail that will turn around and try to go home.";
		private const string DESCRIPTION = "Places a mirror in front of the opponent, making them turn back.";
		
		/// <summary>
		/// Keyed by level 0 to 4. Each array holds seven values in the order noted above
		/// FillValues, with index 5 read as LevelMeasure and index 6 as LevelPrice.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		/// <summary>
		/// The fill methods set these flags so each table is built once; a second Add of an
		/// existing key would throw.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;
		private static string[] PROPERTIES_IN_DESCRIPTION = new string[]{ "OriginalDurationPush", "Cooldown", "GlobalCooldown"};
		public static string[] FIELDS_IN_EDITOR = new string[]{"DurationOnField", "Cooldown", "GlobalCooldown", "OriginalDurationPush"};
		
		//Values order
		//0 - DurationOnField
		//1 - OriginalDurationPush
		//2 - Cooldown
		//3 - GlobalCooldown
		//6 - LevelPrice
		private static void FillValues()
		{
			parameters.Add(0, new float[]{ 8, 10,  1, 3, 3, 3, 250});
			parameters.Add(1, new float[]{ 8, 10, 1, 3, 3, 3, 250});
			parameters.Add(2, new float[]{ 8, 8, 1, 3, 3, 1, 100});
			parameters.Add(3, new float[]{ 8, 14, 5, 5, 3, 1, 100});
			parameters.Add(4, new float[]{ 8, 14, 1, 3, -1, 1, 100});
			ready = true;
		}

		private static void FillRanks()
		{
			rankSpecifications.Add(0, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(1, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(2, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(3, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(4, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(5, "Rank 2: Increases the effectiveness of this skill.");
			readyRank = true;
		}

		/// <summary>
		/// Accepts levels 0 to 4. Level 5 has rank text only, so the parameters lookup throws
		/// KeyNotFoundException, as does any other level.
		/// </summary>
		public static SkillParameters GetSkillParams(int level)
		{
			if(!ready)
			{
				FillValues();
			}
			if(!readyRank)
			{
				FillRanks();
			}
			// Example: level 0 gives LevelMeasure 3 and LevelPrice 250, while level 2 gives
			// LevelMeasure 1 and LevelPrice 100.
			SkillParameters s = new SkillParameters{Description = DESCRIPTION, RankDescription=rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level],  PropertiesInDescription=PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int) parameters[level][6], LevelMeasure = (int) parameters[level][5]};
			return s;
		}
	}

}
