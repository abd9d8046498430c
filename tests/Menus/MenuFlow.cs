using System;
using System.Collections.Generic;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Menus
{
	/// <summary>Drives the program as the host does: scene 0, frames, clicks; reads which screen shows.</summary>
	static class MenuFlow
	{
		/// <summary>Starts the program and runs until the main menu shows.</summary>
		public static void StartToMainMenu()
		{
			// Analytics events and store purchases last between tests. They are emptied so Logged
			// and Purchases see only this test's.
			FlurryAgent.Clear();
			StoreKitBinding.Reset();
			// The font repository is a static singleton holding a GameObject; a fresh program starts without it, while
			// in this test process it would outlive the previous test's objects.
			typeof(TFontRepository).GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// so are the object pools (the confirm window, the skills' prefabs)
			typeof(GameObjectRepository).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, GameObjectCache>());
			Host.Start();
			// At most 600 frames, 20 s at 30 per second, for the splash and the load screen. The
			// bound turns a hang into the failed assert below.
			for (int i = 0; i < 600 && !Showing("MainMenuCamera"); i++)
				StandIn.Frame();
			Assert.True(Showing("MainMenuCamera"), "the main menu did not open");
		}

		/// <summary>Clicks the object and runs a second of frames.</summary>
		public static void Click(string name)
		{
			// A missing object fails here by name rather than as a click that reaches nothing.
			Assert.NotNull(GameObject.Find(name));
			Host.Run("click " + name);
			Host.Run("frames 30");
		}

		/// <summary>Whether the screen camera of this name is the one switched on, and the one touches go through.</summary>
		public static bool Showing(string camera)
		{
			GameObject go = GameObject.Find(camera);
			// Being enabled is not enough. A camera counts only when its audio listener is on and
			// touches go through it too.
			return go != null && go.GetComponent<Camera>().enabled && go.GetComponent<AudioListener>().enabled
				&& TouchHandler.CurrentCamera == go.GetComponent<Camera>();
		}

		/// <summary>Whether analytics got this event.</summary>
		public static bool Logged(string name)
		{
			// Any event with this key counts, however many times it was logged.
			foreach (var e in FlurryAgent.Events)
			{
				if (e.Key == name)
					return true;
			}
			return false;
		}
	}
}
