/*
 * Serves the fixed level table of the Fire skill as SkillParameters objects, building both static
 * dictionaries on the first GetSkillParams call and only reading them afterwards. Rows here hold
 * seven values, so LevelMeasure and LevelPrice come from columns 5 and 6 rather than 6 and 7.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	namespace Reference {
		

		// These are not to be altered during runtime, except for LevelMeasure and LevelPrice
		public static class SkillLevel_Fire_premium {
			private const string NAME = "Fire";
			private const int TIER = 2;
			private const int MAXIMUM_LEVEL = 2;

            private const string STORY = "tba...";
            private const string DESCRIPTION = "Starts a bonfire in front of the opponent, burning them and preventing them from using their skills. \n ";
			/// <summary>
			/// Keys 0 to 4, seven floats each; every row ends with -1, 1 and 100 in columns 4 to 6.
			/// </summary>
			private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]>();
			private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string>();
			
			/// <summary>
			/// Guards the one-time fill; a repeat would make Dictionary.Add throw on the existing
			/// keys.
			/// </summary>
			private static bool ready = false;
			private static bool readyRank = false;
			private static string[] PROPERTIES_IN_DESCRIPTION = new string[] {"Cooldown", "DurationPush"};
			public static string[] FIELDS_IN_EDITOR = new string[] {"DurationPush", "DurationOnField", "CoolDown", "GlobalCooldown"};
			private static void FillValues(){
				parameters.Add(0,new float[]{ 5, 8.0f, 6.0f, 1.0f,     -1, 1f, 100}); // Rank 0
				parameters.Add(1,new float[]{ 5, 8.0f, 6.0f, 1.0f,	   -1, 1f, 100}); // Rank 1
				parameters.Add(2,new float[]{ 8, 8.0f, 6.0f, 1.0f,		-1, 1f, 100}); // Rank 2 
				parameters.Add(3,new float[]{ 6, 8.0f, 14f, 5.0f,		-1, 1f, 100}); // Rank 3
				parameters.Add(4,new float[]{ 6, 8.0f, 14f, 1.0f,      -1, 1f, 100}); // Rank 4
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
			/// Only levels 0 to 4 return; level 5 throws KeyNotFoundException at the row lookup and
			/// other levels at the rank lookup. Every row gives LevelMeasure 1 and LevelPrice 100,
			/// for example row 3 {6, 8, 14, 5, -1, 1, 100}.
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
					LevelPrice = (int)parameters[level][6],
					LevelMeasure = (int)parameters[level][5]
				};
			}
		}
	}
}
