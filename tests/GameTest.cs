using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Base of every test: a fresh stand-in with the host's tables, its own PlayerPrefs folder, and what the game
	/// writes to standard output captured.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly StringWriter output = new StringWriter();
		/// <summary>
		/// Kept at construction so Dispose can put the real console back.
		/// </summary>
		readonly TextWriter stdout = Console.Out;

		protected GameTest()
		{
			// A new folder per test, so PlayerPrefs written by one test are never seen by another.
			string data = Path.Combine(Path.GetTempPath(), "snail-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			// This is process-wide, as is Console.SetOut below, which is why test parallelisation
			// is off for the assembly.
			Environment.SetEnvironmentVariable("SNAIL_DATA", data);
			Console.SetOut(output);
			// Each test is a fresh program: the game's static singletons that hold scene objects start empty.
			foreach (Type type in new[] { typeof(TFontRepository), typeof(GameObjectRepository) })
				type.GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public void Dispose()
		{
			Console.SetOut(stdout);
		}
	}
}
