/*
 * Serves the fixed level table of the Evocation skill as SkillParameters objects, filling its two
 * static dictionaries on the first GetSkillParams call and only reading them afterwards. Its rows
 * are five values long, so unlike the eight-value tables LevelMeasure and LevelPrice come from
 * columns 3 and 4.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	namespace Reference {
		
		// These are not to be altered during runtime, except for LevelMeasure and LevelPrice
		public static class SkillLevel_Evocation_premium {
			private const string NAME = "Evocation";
			private const int TIER = 0;
			private const int MAXIMUM_LEVEL = 1;

            private const string STORY = "Hits the target snail in the head with a giant hammer.";
            private const string DESCRIPTION = "Gives you the power of the wind, letting you use your skills immediately. \n ";
			/// <summary>
			/// Rows for levels 0 and 1 hold 3 and 50 in columns 3 and 4, while rows 2 to 4 hold 1
			/// and 100, so the derived measure and price change between those groups.
			/// </summary>
			private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
			private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
			
			/// <summary>
			/// Marks the fill as done, keeping Dictionary.Add from meeting its keys twice.
			/// </summary>
			private static bool ready = false;
			private static bool readyRank = false;
			private static string[] PROPERTIES_IN_DESCRIPTION = new string[] {"DurationPush", "Cooldown"};
			public static string[] FIELDS_IN_EDITOR = new string[] {"Cooldown", "Duration"};
			private static void FillValues(){
				parameters.Add(0,new float[]{  12.0f, 5, 3, 3,  50.0f}); // Rank 0
				parameters.Add(1,new float[]{  12.0f, 5, 3, 3,  50.0f}); // Rank 1
				parameters.Add(2,new float[]{  120.0f, 10, -1, 1, 100f}); // Rank 2
				parameters.Add(3,new float[]{  120.0f, 10, -1, 1, 100f}); // Rank 3
				parameters.Add(4,new float[]{  12f, 5, -1, 1, 100f}); // Rank 4
				ready = true;
			}
			private static void FillRanks(){
				rankSpecifications.Add(0, "Rank 1: Increases the effectiveness of this skill.");
				rankSpecifications.Add(1, "Rank 2: Increases the effectiveness of this skill.");
				rankSpecifications.Add(2, "Rank 1: Increases the effectiveness of this skill.");
				rankSpecifications.Add(3, "Rank 2: Increases the effectiveness of this skill.");
				rankSpecifications.Add(4, "Rank 1: Increases the effectiveness of this skill.");
				rankSpecifications.Add(5, "Rank 2: Increases the effectiveness of this skill.");
				readyRank = true;
			}
			/// <summary>
			/// Levels 0 to 4 resolve; 5 has a rank text but no row and throws KeyNotFoundException.
			/// Level 0 yields LevelMeasure 3 and LevelPrice 50, level 2 yields 1 and 100.
			/// </summary>
			public static SkillParameters GetSkillParams(int level) {
				if (!ready) {FillValues();}
				if (!readyRank) {FillRanks();}
				return new SkillParameters() {
					Description = DESCRIPTION,
					RankDescription = rankSpecifications[level],
					MaximumLevel = MAXIMUM_LEVEL,
					Name = NAME,
					Tier = TIER,
					Params = parameters[level],
					PropertiesInDescription = PROPERTIES_IN_DESCRIPTION,
					Story = STORY,
					LevelPrice = (int)parameters[level][4],
					LevelMeasure = (int)parameters[level][3]
				};
			}
		}
	}
}
