/*
 * Maps a level to a SkillParameters object for one skill using static number rows and rank texts.
 * GetSkillParams fills both tables the first time it is called.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
	public static class SkillLevel_Stop_premium
	{
		private const string NAME = "Stop";
		private const int TIER = 0;
		private const int MAXIMUM_LEVEL = 2;		
		private const string STORY = "Hits the target snail in the head with a giant hammer.";
		private const string DESCRIPTION = "Stops the opponent, not letting them proceed. \n ";
		
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		
		/// <summary>
		/// Raised when the matching table is filled, so the Fill methods do not run again and
		/// repeat keys in Dictionary.Add.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;

		private static string[] PROPERTIES_IN_DESCRIPTION = {"DurationPush", "Cooldown"};

		public static string[] FIELDS_IN_EDITOR = {"DurationPush", "DurationOnField", "Cooldown", "GlobalCooldown"};
		
		private static void FillValues ()
		{
			// Seven values per row. Index 5 feeds LevelMeasure and index 6 feeds LevelPrice.
			parameters.Add(0, new[]	{	3f,      8f,		12f,	1f, 	-1f,  1f, 100f});
			parameters.Add(1, new[]	{	3f,      8f,		12f,	1f, 	-1f,  1f, 100f});
			parameters.Add(2, new[]	{	5f,      8f,		12f,	1f, 	-1f,  1f, 100f});
			parameters.Add(3, new[]	{	3f,      8f,		20f,	5f, 	-1f,  1f, 100f});
			parameters.Add(4, new[]	{	3f,      8f,		12f,	1f, 	-1f,  1f, 100f});
			ready = true;
		}
		
		private static void FillRanks ()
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
		/// Only levels 0 to 4 have both a row and a rank text. Level 5 throws KeyNotFoundException
		/// at parameters[level], and any other level throws at one of the two lookups.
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
			// Every row ends in 1f, 100f, giving LevelMeasure 1 and LevelPrice 100. Params is the
			// same array the table holds, so edits persist across calls.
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
				LevelPrice = (int)parameters[level][6],//gold price per level
				LevelMeasure = (int)parameters[level][5]//minutes per level
			};
		}
	}
}
