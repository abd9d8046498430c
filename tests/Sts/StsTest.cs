using System;
using System.IO;
using AssemblyCSharp.StsParser;
using Tests.Save;
using UnityEngine;

namespace Tests.Sts
{
	/// <summary>
	/// Base of the STS tests: runs a script the way TournamentControl and IMPORT do, from a TextAsset that
	/// Resources.Load finds under Resources/TestSts/.
	/// </summary>
	public abstract class StsTest : SaveTest
	{
		/// <summary>Writes the script as the TextAsset Resources/TestSts/name (UTF-8, no BOM).</summary>
		protected static void Script(string name, string text)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "TestSts", name + ".txt");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// Carriage returns are dropped, so each line ends with \n only. File.WriteAllText
			// writes UTF-8 without a BOM.
			File.WriteAllText(file, text.Replace("\r", ""));
		}

		/// <summary>Writes the script and parses it with the interpreter given (a new one if none).</summary>
		protected static StsInterpreter Parse(string name, string text, StsInterpreter interpreter = null)
		{
			Script(name, text);
			// Passing an interpreter lets several scripts build up the same set.
			interpreter = interpreter ?? new StsInterpreter();
			// Read back through Resources, the way the game loads scripts.
			new StsParser(new TextAssetStream(Resources.Load("TestSts/" + name) as TextAsset)).parse(interpreter);
			return interpreter;
		}
	}
}
