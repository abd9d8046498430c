using UnityEngine;
using System;
using System.Collections.Generic;

using AssemblyCSharp.Game;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.DBObj
{
	/// <summary>
	/// Holds achievement definitions by name and re-evaluates them whenever the statistics change.
	/// </summary>
	public class Achievements
	{
		private const string ACHIEVEMENTS_SAVE_PATH = "achievements";
		private Statistics statistics;
		private Dictionary<string, LegacyAchievement> achievements = new Dictionary<string, LegacyAchievement>();
		private List<LegacyAchievement> recentlyCompletedAchievements = new List<LegacyAchievement>();
		
		public Achievements (Statistics s)
		{
			statistics= s;
			// Subscribing here means any statistics change can append to
			// RecentlyCompletedAchievements.
			statistics.OnChanged+= evaluate;
		}
		
		// ** Getter **
		
		public Statistics Statistics {
			get { 
				return this.statistics; 
			}
		}
		
		/// <summary>
		/// Returns the internal list itself. This class only ever adds to it, so callers must clear
		/// it themselves.
		/// </summary>
		public List<LegacyAchievement> RecentlyCompletedAchievements {
			get { 
				return recentlyCompletedAchievements; 
			}
		}
		
		// ** Operational methods **
		
		public void load ()
		{
			string value = DbUtils.GetDbString (ACHIEVEMENTS_SAVE_PATH);
			
			// With no stored progress, every achievement keeps the state it was defined with.
			if (value == string.Empty) {
				if (_DEBUG.logPlayerPrefLoads) {
					Debug.LogInterface.Console.writeToConsole ("Trying to parse empty Achievements data.", Debug.Severity.WARNING);
				}
				return;
			}
			
			if (_DEBUG.logPlayerPrefLoads) {
				Debug.LogInterface.Console.writeToConsole ("Loading Achievements data...");
				Debug.LogInterface.Console.writeToConsole (value);
			}
			
			// Entries are separated by ';'. Each is split on ','; field 0 is the achievement name
			// and field 1 a DateTime.ToBinary value.
			string[] splittedAchievements = value.Split (';');
			
			foreach (string achiString in splittedAchievements) {
				if (achiString == string.Empty)
					continue;
				string[] splittedAchi = achiString.Split (',');
				DateTime? completionDate = null;
				bool completed = false;
				
				try {
					
					// A value rejected by FromBinary leaves the achievement incomplete with no
					// completion date.
					completionDate = DateTime.FromBinary (long.Parse (splittedAchi [1]));
					completed = true;
					
				} catch (ArgumentException) {
					// DateTime.FromBinary throws an ArgumentException
					// in the case of a bad date time value.
					// No further handling is necessary here.
				}
				
				// The name must already be registered through addAchievement, or the indexer
				// throws KeyNotFoundException. Definitions have to be added before load runs.
				achievements [splittedAchi [0]].Completed = completed;
				achievements [splittedAchi [0]].CompletionDate = completionDate;
			}
		}
		
		public void save ()
		{
			if (_DEBUG.logPlayerPrefSaves)
				Debug.LogInterface.Console.writeToConsole ("Saving achievements...");
			
			string saveString = string.Empty;
			
			// Each entry ends with ';', the separator load splits on.
			foreach (KeyValuePair<string, LegacyAchievement> keyItemPair in achievements)
				saveString += keyItemPair.Value.ToString () + ";";
			
			if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves)
				Debug.LogInterface.Console.writeToConsole ("Final string saved to PPrefs: " + saveString);
			
			DbUtils.SetDbString (ACHIEVEMENTS_SAVE_PATH, saveString);
		}
		
		/// <summary>
		/// Clears only stored progress. Achievements already in memory keep their state.
		/// </summary>
		public static void resetAchievements ()
		{
			DbUtils.SetDbString (ACHIEVEMENTS_SAVE_PATH, string.Empty);
		}
		
		public void evaluate ()
		{
			foreach (LegacyAchievement achi in achievements.Values) {
				if (achi.evaluate (statistics))
					recentlyCompletedAchievements.Add (achi);
			}
		}
		
		public void addAchievement (LegacyAchievement achi)
		{
			// The indexer replaces an achievement with the same name instead of throwing on
			// duplicates.
			achievements [achi.Name] = achi;
		}
		
		/// <summary>
		/// Expects "name,imageUri,description,items". Items are separated by '+', each as
		/// "itemName&amp;value&amp;operator", e.g. "coins&amp;1000&amp;…". Returns false on empty
		/// or unparsable input.
		/// </summary>
		public bool addAchievementString (string acs)
		{
			if (acs == string.Empty) {
				if (_DEBUG.logPlayerPrefLoads) {
					Debug.LogInterface.Console.writeToConsole ("Trying to parse empty achievement string", Debug.Severity.WARNING);
				}
				return false;
			}
			
			if (_DEBUG.logAchievementInit) {
				Debug.LogInterface.Console.writeToConsole ("Trying to add and parse achievement string.");
				Debug.LogInterface.Console.writeToConsole (acs);
			}
			
			try { // These exceptions are caught here on purpose,
				  // because it does not invalidate the file as a whole.
				  // Possible exceptions are:
				  // an field containing an empty string for something
				  // which is supposed to provide integers,
				  // e.g. an amount of coins.
				  // The empty string would not be convertible
				  // into a number, hence the string is
				  // not completely valid.
				  // The problem in this case is that is not possible
				  // to insert a default value here, in case someone
				  // forgets about the achievements' syntax.
				LegacyAchievement achi = new LegacyAchievement ();
				// No escaping is applied, so fields cannot contain ',', '+' or '&' without
				// shifting the positions read below.
				string[] splitedAchiString = acs.Split (',');
				
				if (_DEBUG.logAchievementInit && _DEBUG.logAchievementInitSteps) {
					Debug.LogInterface.Console.writeToConsole ("Step #1: Splitting achivement string");
					Debug.LogInterface.Console.writeToConsole ("Name: " + splitedAchiString [0]);	
					Debug.LogInterface.Console.writeToConsole ("ImageId: " + splitedAchiString [1]);	
					Debug.LogInterface.Console.writeToConsole ("Description: " + splitedAchiString [2]);
					Debug.LogInterface.Console.writeToConsole ("Items: " + splitedAchiString [3]);
				}
				
				achi.Name = splitedAchiString [0];
				achi.ImageUri = splitedAchiString [1];
				achi.Description = splitedAchiString [2];
				string[] splitedAchiItemsString = splitedAchiString [3].Split ('+');
				// i only numbers items in the debug output.
				int i = 1;
				
				foreach (string item in splitedAchiItemsString) {
					// A trailing or doubled '+' yields an empty item, which is skipped.
					if (item == string.Empty) {
						if (_DEBUG.logAchievementInit && _DEBUG.logAchievementInitSteps) {
							Debug.LogInterface.Console.writeToConsole ("Trying to parse empty AchievementItem string.",
								Debug.Severity.WARNING);
						}
						continue;
					}
					
					string[] achiItemArray = item.Split ('&');
					
					//achiItemArray[0] := name   e.g.: coins
					//achiItemArray[1] := value  e.g.: 1000
					//achiItemArray[2] := operator
					
					if (_DEBUG.logAchievementInit && _DEBUG.logAchievementInitSteps) {
						Debug.LogInterface.Console.writeToConsole ("Step #2: Splitting item" +
							i.ToString () + " string");
						
						Debug.LogInterface.Console.writeToConsole ("ItemName: " + achiItemArray [0]);	
						Debug.LogInterface.Console.writeToConsole ("ItemValue: " + achiItemArray [1]);	
						Debug.LogInterface.Console.writeToConsole ("ItemOperator: " + achiItemArray [2]);
					}
					
					achi.addAchievementItem (new AchievementItem (achiItemArray [0],
					                                              int.Parse (achiItemArray [1]), LegacyAchievement.parseOperatorFromString (achiItemArray [2])));
					++i;
				}
				
				// Registered only after every item parsed, so a failing item never leaves a
				// partial achievement.
				addAchievement (achi);
				
				if (_DEBUG.logAchievementInit) {
					Debug.LogInterface.Console.writeToConsole ("Achievement " + achi.Name + " successfully parsed");
				}
				
				return true;
			}
			catch (Exception e) {
				
				// Exception Handling
				if (_DEBUG.logAchievementExceptions) {
					Debug.LogInterface.Console.writeToConsole ("Failed to parse achievement!", Debug.Severity.ERROR);
					Debug.LogInterface.Console.writeToConsole (e.Message, Debug.Severity.ERROR);
				}
				
				// Debug switch that surfaces parse errors instead of returning false.
				if (_DEBUG.DONT_SUPPRESS_EXCEPTIONS) {
					throw e;		
				}
				
				return false;
			}
		}
	}
}
