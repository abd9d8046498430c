/*
 * Keeps every logged message in lines and also writes it to Unity's console. ERROR goes to
 * LogError, WARNING to LogWarning, and NONE and DEBUG go to plain Log.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Debug
{
	public class SnailConsole : MonoBehaviour
	{
		public List<string> lines = new List<string>();

		public void Log(string message, Severity severity, Color? color = null)
		{
			lines.Add(message);
			if (severity == Severity.ERROR)
				UnityEngine.Debug.LogError(message);
			else if (severity == Severity.WARNING)
				UnityEngine.Debug.LogWarning(message);
			else
				UnityEngine.Debug.Log(message);
		}
	}
}
