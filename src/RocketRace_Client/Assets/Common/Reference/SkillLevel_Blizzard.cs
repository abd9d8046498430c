/*
 * Keeps one skill's per-level number rows and rank texts in static tables that GetSkillParams
 * fills on its first call. It then joins the requested level's row with the skill's constant name,
 * tier, story, description and maximum level into a new SkillParameters object.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
	public static class SkillLevel_Blizzard
	{
		private const string NAME = "Blizzard";
		private const int TIER = 1;
		private const int MAXIMUM_LEVEL = 2;		
		private const string STORY = "Do you want a delicios bubble gum?"; 
		private const string DESCRIPTION = "Creates a dangerous blizzard in front of the opponent, gradually reducing movement speed. \n ";
		
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
		
		/// <summary>
		/// The two flags are checked and filled independently. Once set, later calls skip the Fill
		/// methods, whose Dictionary.Add calls would throw on repeated keys.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;

		private static string[] PROPERTIES_IN_DESCRIPTION = {"DecreasePush", "Cooldown", "GlobalCooldown", "DurationPush", "DecreasePushPercent"};

		public static string[] FIELDS_IN_EDITOR = {"DurationPush", "DurationOnField", "Cooldown", "GlobalCooldown", "DecreasePush"};
		
		private static void FillValues ()
		{
			// Each row has eight values, with index 6 read as LevelMeasure and index 7 as
			// LevelPrice. Keys 100 and 101 sit beside 0 to 4; key 5 has no row.
			parameters.Add(0, new[]	{	5f,  8f,		8f,	1f,	50f,	-1f,  1f, 1000f});
			parameters.Add(1, new[]	{	5f,  8f,		8f,	1f,	50f,	-1f,  1f, 1000f});
			parameters.Add(2, new[]	{	5f,  8f,		8f,	1f,	70f,	-1f,  1f, 2000f});
			parameters.Add(3, new[]	{	5f,  8f,		14f,1f,	70f,	-1f,  1f, 100f});
			parameters.Add(4, new[]	{	5f,  8f,		14f,1f,	50f,	-1f,  1f, 100f});
			parameters.Add(100,new[]{	3f,  10f,		0f,	0f,	60f,	-1f,  1f, 100f});
			parameters.Add(101,new[]{	3f,  10f,		100f,	0f,	60f,	-1f,  1f, 100f});
			ready = true;
		}
		
		private static void FillRanks ()
		{
			// Even keys get the "Rank 1" text and odd keys the "Rank 2" text, including keys 100
			// and 101.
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
		/// Valid levels are 0 to 4, 100 and 101. Level 5 passes the rank lookup but fails the
		/// parameters lookup, and any other level fails the rank lookup, both with
		/// KeyNotFoundException.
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
			// The level 2 row ends in 1f, 2000f, so LevelMeasure is 1 and LevelPrice is 2000.
			// Params hands out the stored array, so changing it changes the table.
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
