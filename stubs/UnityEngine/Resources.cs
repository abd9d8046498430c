// Stand-in for UnityEngine.Resources (Unity is not available here): text files under Resources/, the host's prefab table, else blank placeholders.
using System.Collections.Generic;
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// In order: a TextAsset from Resources/<path>.txt or .bytes beside the program; the prefab asset StandIn.Prefabs builds
		/// (named after the last path segment, built once, never awake); else a blank placeholder chosen by the path: "Materials/..."
		/// a Material, "Images/..." a Texture2D, anything else a bare GameObject asset. Each path gives the same object every time.
		public static Object Load(string path)
		{
			Object found;
			if (path == null)
				return null;
			if (loaded.TryGetValue(path, out found) && found)
				return found;
			string assetName = path.Substring(path.LastIndexOf('/') + 1);
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			Action<GameObject> builder;
			if (File.Exists(file + ".txt"))
				found = new TextAsset(assetName, File.ReadAllBytes(file + ".txt"));
			else if (File.Exists(file + ".bytes"))
				found = new TextAsset(assetName, File.ReadAllBytes(file + ".bytes"));
			else if (StandIn.Prefabs.TryGetValue(path, out builder))
			{
				GameObject asset = null;
				Engine.RunLoad(() =>
				{
					asset = new GameObject(assetName);
					builder(asset);
				}, true);
				found = asset;
			}
			else if (path.StartsWith("Materials/"))
				found = new Material { name = assetName };
			else if (path.StartsWith("Images/"))
				found = new Texture2D { name = assetName };
			else
			{
				GameObject blank = null;
				Engine.RunLoad(() => blank = new GameObject(assetName), true);
				found = blank;
			}
			loaded[path] = found;
			return found;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { m_done = true };
		}

		internal static void Reset()
		{
			loaded.Clear();
		}
	}
}
