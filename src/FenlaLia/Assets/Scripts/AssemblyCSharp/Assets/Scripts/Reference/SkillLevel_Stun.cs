/*
 * Static reference data for the Stun skill: a table of numeric parameters per level and a rank
 * text per level, which GetSkillParams combines into one SkillParameters object. Both tables are
 * filled on the first call and only read after that.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
    public static class SkillLevel_Stun
	{
		private const string NAME = "Stun";
		private const int TIER = 0;
		private const int MAXIMUM_LEVEL = 2;
		private const string STORY = "Hits the target snail in the head with a giant hammer.";
		private const string DESCRIPTION = "Stuns the opponent with a giant hammer. Stunned snails can't move or use skills. \n ";
		
		/// <summary>
		/// Keyed by level 0 to 4. Each array holds seven values read by position, in the order
		/// listed above FillValues, with index 5 read as LevelMeasure.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		/// <summary>
		/// These flags stop a second fill, which would throw because Dictionary.Add rejects keys
		/// that are already present.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;
		private static string[] PROPERTIES_IN_DESCRIPTION = new string[]{"DurationPush", "Cooldown"};
		public static string[] FIELDS_IN_EDITOR = new string[]{"DurationPush", "DurationOnField", "Cooldown", "GlobalCooldown"};

		//Values order
		//0 - DurationPush
		//1 - DurationOnField
		//2 - Cooldown
		//3 - GlobalCooldown
		//6 - LevelPrice
		private static void FillValues()
		{
			parameters.Add(0, new float[]{ 3, 8, 12, 1f, -1, 1, 1000});
			parameters.Add(1, new float[]{ 3, 8, 12, 1f, -1, 1, 1000});
			parameters.Add(2, new float[]{ 5, 8, 12, 1f, -1, 1, 2000});
			parameters.Add(3, new float[]{ 3, 8, 20, 5f, -1, 1, 100});
			parameters.Add(4, new float[]{ 3, 8, 16, 1f, -1, 1, 100});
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
		/// Levels 0 to 4 succeed. Level 5 has rank text but no parameters, so parameters[level]
		/// throws KeyNotFoundException, as does any other level.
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
			// Example: level 2 gives Params {5, 8, 12, 1, -1, 1, 2000}, LevelPrice 2000,
			// LevelMeasure 1 and the rank text "Rank 1: ..."; the float-to-int casts truncate.
			SkillParameters s = new SkillParameters{Description = DESCRIPTION, RankDescription=rankSpecifications[level], MaximumLevel = MAXIMUM_LEVEL, Name = NAME, Tier = TIER, Params = parameters[level], PropertiesInDescription=PROPERTIES_IN_DESCRIPTION, Story = STORY, LevelPrice = (int) parameters[level][6], LevelMeasure = (int) parameters[level][5]};
			return s;
		}

	}

}
