/*
 * Provides fixed per-level tuning data for the Intimidation skill and returns it as
 * SkillParameters objects. On its first call, GetSkillParams fills two static tables keyed by
 * level: one holds float arrays and the other holds rank texts. After that, each call builds a new
 * SkillParameters from the shared constants plus that level's entries. Nothing writes to the
 * tables once they are filled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Reference {
	public static class SkillLevel_Intimidation {
		
		private const string NAME = "Intimidation";
		private const int TIER = 3;
		private const int MAXIMUM_LEVEL = 2; 
		private const string STORY = "Don't dare to attack me!!!";
		private const string DESCRIPTION = "Roars at the opponent laying traps in front of you, causing it to tremble with fear. \n ";
		
		/// <summary>
		/// Maps a level key to its value array. Each array has nine entries; the last two are read
		/// back as LevelMeasure and LevelPrice.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]> ();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string> ();
		
		/// <summary>
		/// Set only after every Add in the matching fill method has run, so each table is filled
		/// once. Filling it a second time would throw ArgumentException on the repeated keys.
		/// </summary>
		private static bool ready = false;
		private static bool readyRank = false;
		
		private static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "Cooldown", "GlobalCooldown", "OriginalDurationPush" };
			
		public static string[] FIELDS_IN_EDITOR = new string[] { "DurationOnField", "Cooldown", "GlobalCooldown", "OriginalDurationPush", "DebuffToApply", "SkillLevel" };
		
		private static void FillValues() {
			parameters.Add (0, new float[] { 
				8, 12, 1, 5, 
				70,
				1,
				-1,
				1, //LevelMeasure
				1000, //LevelPrice
			});
			parameters.Add (1, new float[] { 
				8, 12, 1, 5, 
				70,
				1,
				-1,
				1, 
				1000, 
			});
			parameters.Add (2, new float[] { 
				8, 8, 1, 5, 
				70,
				1,
				-1,
				1, 
				2000, 
			});
			parameters.Add (3, new float[] { 
				8, 18, 5, 5, 
				70,
				3,
				-1,
				1, 
				100, 
			});
			parameters.Add (4, new float[] { 
				8, 18, 1, 5, 
				70,
				1,
				-1,
				1, 
				100, 
			});
			ready = true;
		}
		
		/// <summary>
		/// Even keys get the Rank 1 text and odd keys get Rank 2. This table goes up to key 5,
		/// while the value table stops at 4.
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
		/// Any level missing from either table makes the Dictionary indexer throw
		/// KeyNotFoundException. For example, level 5 has a rank text but no value array.
		/// </summary>
		public static SkillParameters GetSkillParams(int level){
			if(!ready){
				FillValues();
			}
			if(!readyRank){
				FillRanks();
			}
			// For level 2 the array ends in 1 and 2000, so LevelMeasure is 1 and LevelPrice is
			// 2000. The float-to-int casts truncate any fraction.
			return new SkillParameters (){
				Description = DESCRIPTION, 
				RankDescription = rankSpecifications[level],
				MaximumLevel = MAXIMUM_LEVEL, 
				Name = NAME, 
				Tier = TIER, 
				Params = parameters[level], 
				PropertiesInDescription = PROPERTIES_IN_DESCRIPTION,
				Story = STORY,
				LevelPrice = (int)parameters[level][8],
				LevelMeasure = (int)parameters[level][7]
			};
		}
	}
}
