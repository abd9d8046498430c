// Stand-in for UnityEngine.Application (Unity is not available here): level loading through StandIn.Scenes, paths, platform and quitting.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int m_loadedLevel;

		/// A setting: an iPhone by default (the game's target; SplashScreen then shows, TextBox uses no on-screen GUI field).
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;
		public static bool isPlaying { get { return true; } }
		/// A setting: a network by default (purchases then reach the billing stand-in, which answers unpaid).
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static int loadedLevel { get { return m_loadedLevel; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

		/// The env var SNAIL_DATA, else a folder "data" beside the program.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("SNAIL_DATA");
				return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "data") : dir;
			}
		}

		/// Destroys every root not marked DontDestroyOnLoad and builds scene index (StandIn.Scenes), at the end of this frame.
		public static void LoadLevel(int index)
		{
			Engine.ScheduleLevel(index, false);
		}

		public static void LoadLevelAdditive(int index)
		{
			Engine.ScheduleLevel(index, true);
		}

		/// Done (progress 1) once the scene's roots exist, at the end of this frame.
		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Engine.ScheduleLevel(index, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			return Engine.ScheduleLevel(index, true);
		}

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("[OpenURL] " + url);
		}

		/// Saves PlayerPrefs and raises StandIn.QuitRequested; the host ends the run.
		public static void Quit()
		{
			PlayerPrefs.Save();
			StandIn.QuitRequested = true;
		}
	}
}
