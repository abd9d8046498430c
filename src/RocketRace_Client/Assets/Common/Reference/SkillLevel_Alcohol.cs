/*
 * Holds one skill's per-level number rows and rank texts in static tables and packs the row for a
 * requested level, together with the skill's fixed name, tier, texts and maximum level, into a
 * SkillParameters object. Both tables stay empty until the first GetSkillParams call fills them;
 * after that, every call reads the same data.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
	public static class SkillLevel_Alcohol
	{
		private const string NAME = "Poison";
		private const int TIER = 3;
		private const int MAXIMUM_LEVEL = 2;
		private const string STORY = "\"Here's to alcohol: the cause of, and answer to, all of life's problems.\" \n (Matt Groening)"; 
		private const string DESCRIPTION = "Places a vial of poison in front of the opponent, harming their brain. \n ";
		
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		
		/// <summary>
		/// Each flag is set only after its table is filled, so each Fill method runs once.
		/// Refilling would make Dictionary.Add throw on keys that already exist.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;

		private static string[] PROPERTIES_IN_DESCRIPTION = {"DurationTime", "Cooldown", "GlobalCooldown"};

		public static string[] FIELDS_IN_EDITOR = {"DurationOnField", "Cooldown", "GlobalCooldown", "DurationTime"};
		
		private static void FillValues ()
		{
			// Each row has eight values. GetSkillParams reads index 6 as LevelMeasure and index 7
			// as LevelPrice.
			parameters.Add(0, new[]	{	8f,  12f,		1f, 5f,		10f,	-1f,  1f, 2000f});
			parameters.Add(1, new[]	{	8f,  12f,		1f, 5f,		10f,	-1f,  1f, 2000f});
			parameters.Add(2, new[]	{	8f,  10f,		1f, 5f,		10f,	-1f,  1f, 2000f});
			parameters.Add(3, new[]	{	8f,  14f,		5f, 9f,		10f,	-1f,  1f, 100f});
			parameters.Add(4, new[]	{	8f,  14f,		1f, 3f,		10f,	-1f,  1f, 100f});
			ready = true;
		}
		
		private static void FillRanks ()
		{
			// Even keys carry the "Rank 1" text and odd keys the "Rank 2" text.
			rankSpecifications.Add(0, "Rank 1: Increases the effectiveness of this skill."); 
			rankSpecifications.Add(1, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(2, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(3, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add(4, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add(5, "Rank 2: Increases the effectiveness of this skill.");
			readyRank = true;
		}
		
		/// <summary>
		/// Only levels 0 to 4 are in both tables. Level 5 has rank text but no row, so it throws
		/// KeyNotFoundException at the parameters lookup, and any other level throws too.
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
			// Params is the stored array itself, not a copy, so writes to it reach later calls.
			// The level 3 row ends in 1f, 100f, which gives LevelMeasure 1 and LevelPrice 100.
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
				LevelPrice = (int)parameters[level][7],//gold price per level
				LevelMeasure = (int)parameters[level][6]//minutes per level
			};
		}
	}
}
