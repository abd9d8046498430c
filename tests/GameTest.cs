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
		readonly TextWriter stdout = Console.Out;

		protected GameTest()
		{
			string data = Path.Combine(Path.GetTempPath(), "snail-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			Environment.SetEnvironmentVariable("SNAIL_DATA", data);
			Console.SetOut(output);
			// Each test is a fresh program: the game's static singletons that hold scene objects start empty.
			foreach (Type type in new[] { typeof(TFontRepository), typeof(GameObjectRepository) })
				type.GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		/// <summary>
		/// Also sets back the race start modes a test set: in NEW mode every InitGame2 that starts (a blank one in
		/// another test's scene too) builds a test-bench race.
		/// </summary>
		public void Dispose()
		{
			InitGame2.raceStartMode = RaceStartMode.NONE;
			InitGameTutorial.raceStartMode = RaceStartMode.NONE;
			Console.SetOut(stdout);
		}
	}
}
