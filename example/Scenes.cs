using System;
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
			StandIn.Scenes[0] = () => { };
		}

		static void RegisterPrefabs()
		{
		}
	}
}
