/*
 * Stores fixed per-level numbers for the SpellReflect skill and returns them wrapped in
 * SkillParameters. GetSkillParams lazily fills a value dictionary and a rank dictionary, each
 * behind its own ready flag. It then reads the level's array and text into a new object with the
 * skill's name, tier and texts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Reference {
	public static class SkillLevel_SpellReflect {
		
		private const string NAME = "SpellReflect";
		private const int TIER = 3;
		private const int MAXIMUM_LEVEL = 1; 
		private const string STORY = "Don't dare to attack me!!!";
		private const string DESCRIPTION = "Creates a giant bubble around you that triggers the next trap against your opponent.";
		
		/// <summary>
		/// Every array is six long, so index 4 is LevelMeasure and index 5 is LevelPrice, whether
		/// the row is written as five values plus one or as three, two and one.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]> ();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string> ();
		
		private static bool ready = false;
		/// <summary>
		/// Turned on only after all six rank texts are added, so the fill runs once and no
		/// duplicate key is ever added.
		/// </summary>
		private static bool readyRank = false;
		
		private static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "Cooldown", "GlobalCooldown", "OriginalDurationPush" };
			
		public static string[] FIELDS_IN_EDITOR = new string[] { "Duration", "Cooldown", "GlobalCooldown" };
		
		private static void FillValues() {
			parameters.Add (0, new float[] { 
				8, 12, 1, 3, 3,
				250
			});
			parameters.Add (1, new float[] { 
				8, 12, 1, 3, 3,
				250
			});
			parameters.Add (2, new float[] { 
				8, 12, 1, 5, 3,
				250
			});
			parameters.Add (3, new float[] { 
				8, 6, 1, 
				-1, 1,
				100
			});
			parameters.Add (4, new float[] { 
				8, 12, 1, 
				-1, 1,
				100
			});
			ready = true;
		}
		
		/// <summary>
		/// Alternates the Rank 1 and Rank 2 texts over keys 0 to 5; key 5 has no matching value
		/// array.
		/// </summary>
		private static void FillRanks() {
			rankSpecifications.Add (0, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add (1, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add (2, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add (3, "Rank 2: Increases the effectiveness of this skill.");
			rankSpecifications.Add (4, "Rank 1: Increases the effectiveness of this skill.");
			rankSpecifications.Add (5, "Rank 2: Increases the effectiveness of this skill.");
			readyRank = true;
		}
		
		/// <summary>
		/// Accepts only levels present in both tables, here 0 to 4; any other value throws
		/// KeyNotFoundException.
		/// </summary>
		public static SkillParameters GetSkillParams(int level){
			if(!ready){
				FillValues();
			}
			if(!readyRank){
				FillRanks();
			}
			// Level 0 ends in 3 and 250, giving LevelMeasure 3 and LevelPrice 250. Level 4 ends in
			// 1 and 100.
			return new SkillParameters (){
				Description = DESCRIPTION, 
				RankDescription = rankSpecifications[level],
				MaximumLevel = MAXIMUM_LEVEL, 
				Name = NAME, 
				Tier = TIER, 
				Params = parameters[level], 
				PropertiesInDescription = PROPERTIES_IN_DESCRIPTION,
				Story = STORY,
				LevelPrice = (int)parameters[level][5],
				LevelMeasure = (int)parameters[level][4]
			};
		}
	}
}
