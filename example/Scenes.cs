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
			StandIn.Scenes[0] = () =>
			{
				// TextBoxBehaviour finds the older bitmap font's sprite managers here, by name.
				new GameObject("SpriteManagerDB").AddComponent<SpriteManagerDB>();
			};
		}

		static void RegisterPrefabs()
		{
		}
	}
}
