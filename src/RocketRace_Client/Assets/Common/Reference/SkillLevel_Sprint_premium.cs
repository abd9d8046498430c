/*
 * Turns a level number into a SkillParameters object for one skill by reading a ten-value row and
 * a rank text from static tables. GetSkillParams fills those tables on its first call, and later
 * calls reuse them unchanged.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
	public static class SkillLevel_Sprint_premium
	{
		private const string NAME = "Sprint";
		private const int TIER = 0;
		private const int MAXIMUM_LEVEL = 2;
		private const string STORY = "A little sprint won't hurt any snails, right?"; 
		private const string DESCRIPTION = "Slightly increases the speed of your snail. \n ";
		
		/// <summary>
		/// Keys 0 to 5, 100 and 101 appear in both this table and rankSpecifications, so every rank
		/// text has a matching row.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		
		/// <summary>
		/// Each flag is raised after its table is complete, which keeps Dictionary.Add from running
		/// twice on the same keys.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;

		private static string[] PROPERTIES_IN_DESCRIPTION = {"IncreaseSpeed", "Cooldown", "DurationPush"};

		public static string[] FIELDS_IN_EDITOR = {"DurationPush", "DurationOnField", "Cooldown", "GlobalCooldown", "IncreaseSpeed", "StackingTime", "MaximumStacks"};
		
		private static void FillValues ()
		{
			// Ten values per row. Index 8 is read as LevelMeasure and index 9 as LevelPrice.
			parameters.Add(0, new[]	{	3f,     8f,		6f,		1f,	30f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(1, new[]	{	3f,     8f,		6f,		1f,	30f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(2, new[]	{	5f,     8f,		6f,		1f,	30f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(3, new[]	{	2f,     8f,		12f,	1f,	40f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(4, new[]	{	2f,     8f,		6f,		1f,	30f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(5, new[]	{	2f,     8f,		1200f,	5f,	30f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(100,new[]{	3f,     8f,		20f,	5f,	10f,		100f, 	3f,	-1f,		1f, 100f});
			parameters.Add(101,new[]{	3f,     8f,		200f,	200f,	10f,		100f, 	3f,	-1f,		1f, 100f});
			ready = true;
		}
		
		private static void FillRanks ()
		{
			// Even keys hold "Rank 1" and odd keys hold "Rank 2", so keys 100 and 101 follow the
			// same pattern.
			rankSpecifications.Add(0, "Rank 1: Increases the effectiveness of this skill."); 
			rankSpecifications.Add(1, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(2, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(3, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(4, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(5, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(100, "Rank 1: Increases the effectiveness of this skill."); 
			rankSpecifications.Add(101, "Rank 2: Increases the effectiveness of this skill.");
			readyRank = true;
		}
		
		/// <summary>
		/// Valid levels are 0 to 5, 100 and 101. Any other level throws KeyNotFoundException at the
		/// rank lookup.
		/// </summary>
		public static SkillParameters GetSkillParams (int level)
		{
			if (!ready) 
			{
		       FillValues ();
			}
			if (!readyRank) 
			{
		       FillRanks ();
			}
			// Every row here ends in 1f, 100f, so each level gives LevelMeasure 1 and LevelPrice
			// 100. Params is the array in the table, not a copy.
			return new SkillParameters
			{
				Description = DESCRIPTION,
				RankDescription = rankSpecifications[level],
				MaximumLevel = MAXIMUM_LEVEL,
				Name = NAME,
				Tier = TIER,
				Params = parameters[level],
				PropertiesInDescription = PROPERTIES_IN_DESCRIPTION,
				Story = STORY,
				LevelPrice = (int)parameters[level][9],//gold price per level
				LevelMeasure = (int)parameters[level][8]//minutes per level
			};
		}
	}
}
