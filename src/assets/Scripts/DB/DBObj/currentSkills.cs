/*
 * Records which skill codes each snail has selected, stored in one preference string of entries
 * "name,code,code,...;". load matches the entry for a name against the skills from
 * Skills.loadAllSnailSkills and returns copies in stored order, dropping codes the snail does not
 * own. save rewrites that snail's entry or appends one, keeping only codes found in the same owned
 * list. It re-serializes other snails' entries unchanged.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.DBObj
{
	public class CurrentSkills {
		
		private const string CURRENTSKILLS_SAVE_PATH = "currentSkills";
		private List<int> actualSkills;
		private string name;

		public CurrentSkills (string name, List<int> skills) {
			this.name = name;
			this.actualSkills = skills;
		}
		
		public CurrentSkills () {
			this.name = string.Empty;
			this.actualSkills = new List<int>();
		}
		
		public List<int> ActualSkills {
			get {
				return this.actualSkills;
			}
			set {
				actualSkills = value;
			}
		}
		
		public string Name {
			get {
				return this.name;
			}
			set {
				this.name = value;
			}
		}

		public static List<Skills> load (string name)
		{
			string value = DbUtils.GetDbString (CURRENTSKILLS_SAVE_PATH, string.Empty);
			List<Skills> list = new List<Skills> ();
			// Stored codes are resolved against this list; e.g. entry "Sam,3,7" with only code 3
			// owned returns one skill.
			List<Skills> loadedSkills = Skills.loadAllSnailSkills (name);
			string[] splitSnail = value.Split (';');

			foreach (string actSnail in splitSnail) {
				
				if (actSnail == string.Empty) {
					continue;
				}

				string[] splitAct = actSnail.Split (',');
				if (splitAct [0].Equals (name)) {
					for (int i = 1; i < splitAct.Length; i++) {
						foreach (Skills skill in loadedSkills) {
							// int.Parse throws on a non-numeric code.
							if (int.Parse (splitAct [i]) == skill.SkillCode) {
								// A new object is returned, so changing it does not alter the
								// entries in loadedSkills.
								Skills s = new Skills ();
								s.Name = skill.Name;
								s.SkillCode = skill.SkillCode;
								s.SkillLevel = skill.SkillLevel;
								s.SkillCharge = skill.SkillCharge;
								list.Add (s);
								break;
							}
						}
					}
				}
			}

			return list;
		}

		public void save ()
		{
			// An empty selection returns early, so saving cannot clear a snail's entry.
			if (this.actualSkills.Count == 0) {
				return;
			}

			string saveString = string.Empty;
			string value = DbUtils.GetDbString (CURRENTSKILLS_SAVE_PATH, string.Empty);
			List<Skills> loadedSkills = Skills.loadAllSnailSkills (name);
			bool snailOverwrite = false;

			string[] splitSnail = value.Split (';');

			foreach (string actSnail in splitSnail) {
				if (actSnail == string.Empty) {
					continue;
				}
				string[] splitAct = actSnail.Split (',');
				if (splitAct [0].Equals (name)) {
					snailOverwrite = true;					
					List<int> temp = new List<int> ();
					foreach (int c in actualSkills) {
						foreach (Skills sk in loadedSkills) {
							// Keeps the order of actualSkills, e.g. [9,3] with only 3 owned gives
							// "Sam,3".
							if(c == sk.SkillCode){
								temp.Add(c);
								break;
							}
						}
					}
					saveString = saveString + this.format (name, temp) + ";";
				} else {
					saveString = saveString + this.format (splitAct) + ";";
				}
			}

			// With no stored entry for this name a new one is appended; every entry written ends
			// with ';'.
			if (!snailOverwrite) {
				List<int> temp = new List<int> ();
				foreach (int c in actualSkills) {
					foreach (Skills sk in loadedSkills) {
						if(c == sk.SkillCode){
							temp.Add(c);
							break;
						}
					}
				}
				saveString = saveString + this.format (name, temp) + ";";
			}
			
			DbUtils.SetDbString (CURRENTSKILLS_SAVE_PATH, saveString);
		}
		
		public static void resetSkills ()
		{
			DbUtils.SetDbString (CURRENTSKILLS_SAVE_PATH, string.Empty);
		}
		
		private string format (string name, List<int> skillCodes)
		{
			string s = name;
			foreach (int skillCode in skillCodes) {
				s += "," + skillCode.ToString ();
			}
			return s;
		}
		
		private string format (string[] data)
		{
			string output = string.Empty;
			int count = 0;
			foreach (string s in data) {
				if (count == 0) {
					output += s;
				} else {
					// Rejoins split fields with commas, e.g. ["Tom","2","5"] becomes "Tom,2,5".
					output = output + "," + s;
				}
				count++;
			}
			return output;
		}
	}
}
