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
			StandIn.Prefabs["Prefabs/MenuSnail"] = Snail;
		}

		/// <summary>
		/// The snail model as SetSnailPartsScript and ExtractSnailParts reach its parts: bodies 1-25 as the root's
		/// children 0-24, then the rig (child 25): CATRigHub002 takes the boost extension, CATRigHead holds the neck
		/// (child 0) and shells 1-21 (children 1-21); the head bone at the neck's end holds CATRigRArmPalm (the adornment's
		/// place, child 0) and heads 1-18. Every part has a renderer; the root carries SetSnailPartsScript.
		/// </summary>
		internal static void Snail(GameObject root)
		{
			for (int i = 1; i <= 25; i++)
				SnailPart("body_" + i.ToString("D2"), root.transform);
			Transform rig = SnailBone("CATRigHub001", root.transform);
			SnailBone("CATRigHub002", rig);
			Transform shellRoot = SnailBone("CATRigHead", rig);
			Transform headBone = SnailBone("CATRigHeadTop", SnailBone("CATRigNeck3", SnailBone("CATRigNeck2", SnailBone("CATRigNeck", shellRoot))));
			SnailBone("CATRigRArmPalm", headBone);
			for (int i = 1; i <= 18; i++)
				SnailPart("head_" + i.ToString("D2"), headBone);
			for (int i = 1; i <= 21; i++)
				SnailPart("shell_" + i.ToString("D2"), shellRoot);
			root.AddComponent<SetSnailPartsScript>();
		}

		static Transform SnailBone(string name, Transform parent)
		{
			GameObject bone = new GameObject(name);
			bone.transform.parent = parent;
			return bone.transform;
		}

		static void SnailPart(string name, Transform parent)
		{
			Transform part = SnailBone(name, parent);
			part.gameObject.AddComponent<MeshFilter>();
			part.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = name };
		}
	}
}
