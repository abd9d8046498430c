using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using AssemblyCSharp.DBObj;
using UnityEngine;

namespace Tests.Save
{
	/// <summary>
	/// Base of the save tests: a fresh stand-in, and NextRun(), which starts the program anew on the same save file
	/// (the PlayerPrefs file is read again and the DB classes' static state is what a new process has).
	/// </summary>
	public abstract class SaveTest : GameTest
	{
		protected SaveTest()
		{
			// Every test starts from the invariant culture. A test that switches culture puts it
			// back.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			NextRun();
		}

		/// <summary>Forgets what the running program holds; the save file stays.</summary>
		protected static void NextRun()
		{
			StandIn.Reset();
			// Only the DBObj classes' statics are reset. Constants and readonly fields are left as
			// they are.
			foreach (Type type in typeof(Snails).Assembly.GetTypes())
			{
				if (type.Namespace != "AssemblyCSharp.DBObj")
					continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (field.IsLiteral || field.IsInitOnly)
						continue;
					// Fields of the class's own type (the instances) go null and bool flags go
					// false. Dictionaries are emptied in place.
					if (field.FieldType == type || field.FieldType == typeof(bool))
						field.SetValue(null, field.FieldType == type ? null : (object)false);
					else if (typeof(IDictionary).IsAssignableFrom(field.FieldType))
						((IDictionary)field.GetValue(null)).Clear();
				}
			}
		}
	}
}
