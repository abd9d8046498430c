using System.Collections;
using System.Reflection;
using Example;
using UnityEngine;

namespace Tests.Race
{
	/// <summary>
	/// Starts the host for a race test. The game's object pools (GameObjectRepository) are statics that outlive a
	/// test's objects in the one test process, as they never would a restart of the game: they are emptied first.
	/// </summary>
	static class RaceStart
	{
		public static void Host()
		{
			FieldInfo pools = typeof(GameObjectRepository).GetField("repository", BindingFlags.Static | BindingFlags.NonPublic);
			((IDictionary)pools.GetValue(null)).Clear();
			Example.Host.Start();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				StandIn.Frame();
		}
	}
}
