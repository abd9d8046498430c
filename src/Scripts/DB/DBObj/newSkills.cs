/// <summary>
/// Cash the skills that are not displayed yet. This way
/// every collected skill is presented and can be selected
/// by pushing buttons. As well as that this makes it easy
/// to notice what skills are still not checked.
/// </summary>

using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;

namespace AssemblyCSharp.DBObj
{
	/// <summary>
	/// Static cache of skill code to level pairs, held in one dictionary and persisted as a single
	/// preference string.
	/// </summary>
	public static class NewSkillsDB
	{
		private const string NEWSKILLS_SAVE_PATH = "NewSkills";
		/// <summary>
		/// Maps skill code to level; Load fills this dictionary and returns this same instance.
		/// </summary>
		private static Dictionary<int, int> newSkills = new Dictionary<int, int> ();
		private static bool loaded = false;

		/// <summary>
		/// Saves the skills with the format: [skill code]:[level];
		/// </summary>
		public static void Save ()
		{
			// On its first call Load fills newSkills with the stored pairs and returns that
			// dictionary, so stored entries are part of what gets written.
			Dictionary<int, int> savedSkills = Load();

			// With nothing held, the stored string is emptied instead.
			if (newSkills.Count < 1) {
				DbUtils.SetDbString (NEWSKILLS_SAVE_PATH, string.Empty);
				return;
			}

			foreach (KeyValuePair<int, int> skill in savedSkills)
			{
				if( newSkills.ContainsKey(skill.Key) && newSkills.ContainsValue(skill.Value) )
					continue;
				
				newSkills.Add( skill.Key, skill.Value );
			}

			StringBuilder sb = new StringBuilder ();
			foreach (KeyValuePair<int, int> skill in newSkills) 
			{
				sb.Append (string.Format ("{0}:{1};", skill.Key, skill.Value));
			}

			if (sb.Length > 0) 
			{
				DbUtils.SetDbString (NEWSKILLS_SAVE_PATH, sb.ToString ());
			}
		}

		public static Dictionary<int, int> Load ()
		{
			if (loaded)
				return newSkills;
			// Set before parsing, so later calls return the cached dictionary without reading
			// storage again, even after Clear.
			loaded = true;

			string serializedSkills = DbUtils.GetDbString (NEWSKILLS_SAVE_PATH);
			
			// Matches a one- or two-digit code, a colon, a one- or two-digit level and a
			// semicolon.
			Regex rawSkillWithLevel = new Regex ("([0-9]|[0-9][0-9]):([0-9]|[0-9][0-9]);");
			
			foreach (Match match in rawSkillWithLevel.Matches(serializedSkills)) 
			{
				var key = match.Value.Substring(0, match.Value.IndexOf(':'));
				// For "5:12;" the colon is at index 1, so the level starts at 2 with length 5 - 3
				// = 2, giving "12"; the trailing semicolon is cut off.
				var value = match.Value.Substring(match.Value.IndexOf(':') + 1, match.Value.Length - (match.Value.IndexOf(':') + 2));
				try 
				{
					if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
					{
						throw new Exception("Couldn't parse the skillcode or level.");
					}
					
					// When a code repeats in the stored string, the first level read is kept.
					if(!newSkills.ContainsKey(Convert.ToInt32(key)))
						newSkills.Add (Convert.ToInt32(key), Convert.ToInt32(value));
				} 
				catch (Exception e) 
				{
					string message = string.Format("There was an error loading the NewSkills. Loaded string: {0}.\nExeception: {1}",
					                               serializedSkills, e.Message);
					UnityEngine.Debug.LogError (message);
				}
			}
			
			return newSkills;
		}

		public static void Add (int skillCode, int level)
		{
			// Does not call Load; Dictionary.Add throws if the code is already present.
			newSkills.Add (skillCode, level);
		}

		public static void Remove (int skillCode)
		{
			// Loading first keeps a later Save from reading storage for the first time and
			// bringing the removed code back.
			Load ();
			newSkills.Remove (skillCode);
		}
		
		public static void Clear() {
			// Memory and storage are both emptied; the loaded flag stays set, so storage is not
			// reread.
			newSkills.Clear();
			DbUtils.SetDbString(NEWSKILLS_SAVE_PATH, string.Empty);
		}
	}
}
