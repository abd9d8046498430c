using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The host's scene and prefab tables: what Unity's scenes and prefabs hold that the code looks up by name.
	/// Build indices follow MenuHandler.MenuSceneNames.
	/// </summary>
	public static partial class Host
	{
		static void RegisterScenes()
		{
			StandIn.Scenes[0] = () =>
			{
				// TournamentControl loads the tournaments from the STS scripts in its Awake; the code reaches it by its singleton.
				Script(new GameObject("TournamentControl"), "TournamentControl");
			};
		}

		/// <summary>Adds the game's script of that name (none while it stays out of the build).</summary>
		static Component Script(GameObject go, string typeName)
		{
			Type type = typeof(Host).Assembly.GetReferencedAssemblies().Select(Assembly.Load)
				.Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			return type == null ? null : go.AddComponent(type);
		}

		static void RegisterPrefabs()
		{
		}
	}
}
