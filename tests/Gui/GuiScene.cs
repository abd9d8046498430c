using System;
using Example;
using UnityEngine;

namespace Tests.Gui
{
	/// <summary>
	/// The host started on an empty scene 0, with an orthographic screen camera at the origin (as a menu screen's) set
	/// as the touch camera, and a way to add widgets the way a scene load does (fields set before Awake).
	/// </summary>
	static class GuiScene
	{
		public static Camera Start()
		{
			Host.Start();
			GameObject go = new GameObject("ScreenCamera");
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0f, 0f, -10f);
			Camera camera = go.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 5f;
			TouchHandler.CurrentCamera = camera;
			return camera;
		}

		/// <summary>An object with a collider and the component T, set up by setup before its Awake.</summary>
		public static T Add<T>(string name, Action<T> setup) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<BoxCollider>();
			T component = go.AddComponent<T>();
			setup(component);
			go.SetActive(true);
			return component;
		}
	}
}
