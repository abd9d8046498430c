/*
 * Holds the per-level tuning table for the Lasso skill and hands it out as SkillParameters.
 * GetSkillParams fills the value and rank dictionaries on first use, guarded by two flags. It then
 * reads the requested level from both into a new object alongside the name, tier, story and
 * description constants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Reference {
	public static class SkillLevel_Lasso {
		
		private const string NAME = "Lasso";
		private const int TIER = 1;
		private const int MAXIMUM_LEVEL = 1; 
		private const string STORY = "KABOOOOOM!!!";
		private const string DESCRIPTION = "Pulls back the opponent in front of you. \n";
		
		/// <summary>
		/// Arrays here have eight entries, so the measure sits at index 6 and the price at index 7,
		/// which is one place earlier than in the nine-entry skill tables.
		/// </summary>
		private static Dictionary<int, float[]> parameters = new Dictionary<int, float[]> ();
		private static Dictionary<int, string> rankSpecifications = new Dictionary<int, string> ();
		
		private static bool ready = false;
		/// <summary>
		/// True once FillRanks has added all six rank texts; it stops a repeat Add from throwing on
		/// an existing key.
		/// </summary>
		private static bool readyRank = false;
		
		private static string[] PROPERTIES_IN_DESCRIPTION = new string[] { "Distance", "Cooldown"  };
			
		public static string[] FIELDS_IN_EDITOR = new string[] { "Cooldown", "GlobalCooldown", "Distance", "LassoTravelingTime", "Duration" };
		private static void FillValues() {
			parameters.Add (0, new float[] { 
				6, 1, 40, 0.3f, 0.3f,
				3,
				3,
				250
			});
			parameters.Add (1, new float[] { 
				6, 1, 40, 0.3f, 0.3f,
				3,
				3,
				250
			});
			parameters.Add (2, new float[] { 
				6, 1, 50, 0.3f, 0.3f,
				3,
				1,
				100
			});
			parameters.Add (3, new float[] { 
				14, 5, 100, 0.5f, 0.5f,
				3,
				1,
				100
			});
			parameters.Add (4, new float[] { 
				8, 1, 40, 0.3f, 0.3f,
				-1,
				1,
				100
			});
			ready = true;
		}
		
		/// <summary>
		/// Keys 0 to 5 alternate between the Rank 1 and Rank 2 texts; the value table has keys 0 to
		/// 4 only.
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
		/// A level with no array, such as 5, throws KeyNotFoundException at the parameters lookup.
		/// </summary>
		public static SkillParameters GetSkillParams(int level){
			if(!ready){
				FillValues();
			}
			if(!readyRank){
				FillRanks();
			}
			// Level 0 ends in 3 and 250, so LevelMeasure is 3 and LevelPrice is 250. Level 2 ends
			// in 1 and 100 instead.
			return new SkillParameters (){
				Description = DESCRIPTION, 
				RankDescription = rankSpecifications[level],
				MaximumLevel = MAXIMUM_LEVEL, 
				Name = NAME, 
				Tier = TIER, 
				Params = parameters[level], 
				PropertiesInDescription = PROPERTIES_IN_DESCRIPTION,
				Story = STORY,
				LevelPrice = (int)parameters[level][7],
				LevelMeasure = (int)parameters[level][6]
			};
		}
	}
}
