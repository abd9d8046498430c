/*
 * Static reference data for the Teleport skill. Per-level parameter arrays and rank texts are
 * filled on the first GetSkillParams call, then combined into a SkillParameters object on each
 * call.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_Teleport
	{
		private const string NAME = "Teleport";
		private const int TIER = 0;
		private const int MAXIMUM_LEVEL = 2;
		private const string STORY = "Hits the target snail in the head with a giant hammer.";
		private const string DESCRIPTION = "Teleports you forward, allowing you to skip the upcoming traps. \n ";
		
		/// <summary>
		/// Keyed by level 0 to 4. Each array holds six values, with index 4 read as LevelMeasure
		/// and index 5 as LevelPrice, one position earlier than in the seven-value skill tables.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		/// <summary>
		/// These flags guard against a refill, which would throw on duplicate keys in
		/// Dictionary.Add.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;
		private static string[] PROPERTIES_IN_DESCRIPTION = new string[]{"DurationPush", "Cooldown"};
		public static string[] FIELDS_IN_EDITOR = new string[]{"Cooldown", "GlobalCooldown", "Distance"};
		
		//Values order
		//0 - Cooldown
		//1 - GlobalCooldown
		//2 - Distance
		//5 - LevelPrice
		private static void FillValues()
		{
			parameters.Add(0, new float[]{ 16, 1f, 50, -1, 1, 1000});
			parameters.Add(1, new float[]{ 16, 1f, 50, -1, 1, 1000});
			parameters.Add(2, new float[]{ 12, 1f, 50, -1, 1, 2000});
			parameters.Add(3, new float[]{ 8, 2f, 100, -1, 1, 100});
			parameters.Add(4, new float[]{ 16, 1f, 50, -1, 1, 100});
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
		/// Valid levels are 0 to 4. Level 5 finds rank text but no parameters and throws
		/// KeyNotFoundException, as does any level outside the tables.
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
			// Example: level 3 gives Params {8, 2, 100, -1, 1, 100}, LevelMeasure 1 and LevelPrice
			// 100; the casts truncate the floats to ints.
			SkillParameters s = new SkillParameters{Description = DESCRIPTION, RankDescription=rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription=PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int) parameters[level][5], LevelMeasure = (int) parameters[level][4]};
			return s;
		}
	}
}
