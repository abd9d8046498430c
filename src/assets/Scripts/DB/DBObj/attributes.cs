/*
 * Stores name, strength, dexterity and speed for each snail in one preference string of records
 * "name,str,dex,spd" joined by ';'. The static loaders split that string and parse its records.
 * One returns the first record whose name matches and the other returns all records in stored
 * order. save rebuilds or appends the record for the instance's name, and deleteAttributes
 * rewrites the string without the records for a name. Because fields are split on ',' and records
 * on ';', names must contain neither character.
 */
using System.Linq;
using AssemblyCSharp.Game;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.DBObj
{
	public class Attributes
	{
		private const string ATTRIBUTES_SAVE_PATH = "attributes";
		
		private string name;
		private int strength;
		private int dexterity;
		private int speed;
		
		public Attributes ()
		{
		}
		
		public string Name {
			get {
				return this.name;
			}
			set {
				name = value;
			}
		}

		public int Strength {
			get {
				return this.strength;
			}
			set {
				strength = value;
			}
		}

		public int Dexterity {
			get {
				return this.dexterity;
			}
			set {
				dexterity = value;
			}
		}

		public int Speed {
			get {
				return this.speed;
			}
			set {
				speed = value;
			}
		}

		//Load one snail with the same name as snail_name
		public static Attributes loadAttributes (string snail_name)
		{
			// A missing key yields an empty string, which splits to one empty entry that is
			// skipped.
			string value = DbUtils.GetDbString (ATTRIBUTES_SAVE_PATH, string.Empty);
			
			if (_DEBUG.logPlayerPrefLoads) {
				Debug.LogInterface.Console.writeToConsole ("Loading Attributes for snail " + snail_name + "...");
				Debug.LogInterface.Console.writeToConsole (value);
			}
			
			string[] splitedAttribute = value.Split (';');
			
			foreach (string attribute in splitedAttribute) {
				// Skips empty segments, such as the one after a trailing ';'.
				if (attribute == string.Empty) {
					continue;
				}
				string[] splitedData = attribute.Split (',');
				
				if (_DEBUG.logPlayerPrefLoads && _DEBUG.detailedPlayerPrefLoads) {
					Debug.LogInterface.Console.writeToConsole (string.Format ("  Parsing snail data: {0}", attribute));
					Debug.LogInterface.Console.writeToConsole (
					string.Format (
					"    Split to -> name: {0}, str: {1}, dex: {2}, spd: {3}",
					splitedData [0],
					splitedData [1],
					splitedData [2],
					splitedData [3]
					)
					);
				}
				
				// Exact, case-sensitive name match; the first matching record wins and later ones
				// with the same name are ignored.
				if (splitedData [0].Equals (snail_name)) {
					
					Attributes a = new Attributes ();
					a.Name = splitedData [0];
					// int.Parse throws on a non-numeric field, and nothing here catches it.
					a.Strength = int.Parse (splitedData [1]);
					a.Dexterity = int.Parse (splitedData [2]);
					a.Speed = int.Parse (splitedData [3]);
					
					if (_DEBUG.logPlayerPrefLoads) {
						Debug.LogInterface.Console.writeToConsole ("Attributes successfully loaded!");
						Debug.LogInterface.Console.writeToConsole (
						"Name: "
						+ a.Name
						+ " Strength: "
						+ a.Strength.ToString ()
						+ " Dexterity: "
						+ a.Dexterity.ToString ()
						+ " Speed: "
						+ a.Speed.ToString ());
					}
					
					return a;
				}
			}
			
			if (_DEBUG.logPlayerPrefLoads) {
				Debug.LogInterface.Console.writeToConsole ("Loading attributes failed!", Debug.Severity.ERROR);
			}
			
			// Null, not an empty object, signals that no record has this name.
			return null;
		}
		
		//Load all snails
		public static System.Collections.Generic.LinkedList<Attributes> loadAttributesForAllSnails ()
		{
			string value = DbUtils.GetDbString (ATTRIBUTES_SAVE_PATH, string.Empty);
			
			if (_DEBUG.logPlayerPrefLoads) {
				Debug.LogInterface.Console.writeToConsole ("Loading Attributes for all snails...");
				Debug.LogInterface.Console.writeToConsole (value);
			}
			
			System.Collections.Generic.LinkedList<Attributes> list = new System.Collections.Generic.LinkedList<Attributes> ();
			string[] splitedAttribute = value.Split (';');
			
			foreach (string attribute in splitedAttribute) {
				
				if (attribute == string.Empty) {
					continue;
				}
				
				string[] splitedData = attribute.Split (',');
				// Every non-empty record becomes one object; unlike loadAttributes there is no
				// name filter.
				Attributes a = new Attributes ();
				a.Name = splitedData [0];
				a.Strength = int.Parse (splitedData [1]);
				a.Dexterity = int.Parse (splitedData [2]);
				a.Speed = int.Parse (splitedData [3]);
				list.AddLast (a);
			}
			
			return list;
		}

		//Save the attributes for one snail. Set isSnailAlreadySaved to false if snail has no previous attribute data.
		public void save (bool isSnailAlreadySaved)
		{
			
			if (_DEBUG.logPlayerPrefSaves) {
				Debug.LogInterface.Console.writeToConsole ("Saving attributes for snail: " + name);
			}
			
			// An absent key and an empty string are both treated as no stored data, which leads to
			// writing only this record.
			string value = DbUtils.GetDbString (ATTRIBUTES_SAVE_PATH, null);
			
			if (value != null && value != string.Empty) {
				// With existing data but no name, nothing is written.
				if (name == null) {
					if (_DEBUG.logPlayerPrefSaves) {
						Debug.LogInterface.Console.writeToConsole ("Snailname in attrubute is null", Debug.Severity.ERROR);
					}
					return;
				}
				
				// The record is rewritten in place only when the flag is set and the name is
				// actually stored. Otherwise it is appended, so a false flag for a stored name
				// adds a second record while loadAttributes keeps returning the first.
				if (isSnailAlreadySaved && loadAttributesForAllSnails ().Any (a => a.Name == name)) {
					string newSavedAttribute = null;
					
					// Rebuilds the whole string in stored order, putting this instance's values
					// wherever its name appears and re-serializing the others unchanged.
					foreach (Attributes attribute in loadAttributesForAllSnails()) {
						if (attribute.Name.Equals (Name)) {
							if (newSavedAttribute == null) {
								newSavedAttribute = this.format ();
							} else {
								newSavedAttribute = newSavedAttribute + ";" + this.format ();
							}
						} else {
							if (newSavedAttribute == null) {
								newSavedAttribute = attribute.format ();
							} else {
								newSavedAttribute = newSavedAttribute + ";" + attribute.format ();
							}
						}
					}
					
					if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves) {
						Debug.LogInterface.Console.writeToConsole ("Final string saved to PPrefs: " + newSavedAttribute);
					}
					
					DbUtils.SetDbString (ATTRIBUTES_SAVE_PATH, newSavedAttribute);
				} else {
					// Appends after the existing data, e.g. "Sam,1,2,3" plus Tom with 4,5,6
					// becomes "Sam,1,2,3;Tom,4,5,6".
					value += ";" + this.format ();
					
					if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves) {
						Debug.LogInterface.Console.writeToConsole ("Final string saved to PPrefs: " + value);
					}
					
					DbUtils.SetDbString (ATTRIBUTES_SAVE_PATH, value);
				}
			} else {
				value = this.format ();
				
				if (_DEBUG.logPlayerPrefSaves && _DEBUG.detailedPlayerPrefSaves) {
					Debug.LogInterface.Console.writeToConsole ("Final string saved to PPrefs: " + value);
				}
				
				DbUtils.SetDbString (ATTRIBUTES_SAVE_PATH, value);
			}
		}
		
		public static void deleteAttributes (string snailName)
		{
			string value = DbUtils.GetDbString (ATTRIBUTES_SAVE_PATH, null);
			
			if (value == null || value == string.Empty) {
				return;
			}
			
			if (snailName == null || snailName == string.Empty) {
				return;
			}
			
			// The substring test is only a quick check; removal below compares the whole name
			// field, so "Sam" inside "Samuel" rebuilds the string but keeps Samuel.
			if (value.Contains (snailName)) {
				
				string[] splittedValue = value.Split (';');
				string newValue = null;

				foreach (string s in splittedValue) {
					string[] attribute = s.Split (',');
					
					if (attribute [0] != snailName) {
						if (newValue == null) {
							// Each kept record is rebuilt from its first four fields.
							newValue = format (attribute);
						} else {
							newValue = newValue + ";" + format (attribute);
						}
					}
				}
				
				DbUtils.SetDbString (ATTRIBUTES_SAVE_PATH, newValue);
			}
		}
		
		public static void resetAttributes ()
		{
			DbUtils.SetDbString (ATTRIBUTES_SAVE_PATH, string.Empty);
		}
		
		private string format ()
		{
			// No escaping is applied to the name.
			return this.name + "," + this.strength.ToString () + "," + this.dexterity.ToString () + "," + this.speed.ToString ();
		}
		
		public static string format (string[] s)
		{
			// Expects at least four elements; any further elements are dropped.
			return s [0] + "," + s [1] + "," + s [2] + "," + s [3];
		}
	}
}
