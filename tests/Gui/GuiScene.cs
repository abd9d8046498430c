using System;
using System.Reflection;
using UnityEngine;

namespace Tests.Gui
{
	/// <summary>
	/// A bare screen for the widgets, apart from the menus' scenes: a fresh stand-in with the touch layer (as the root
	/// scene has it) and an orthographic screen camera at the origin set as the touch camera (as a menu screen's), and a way to add widgets the way a scene load does
	/// (fields set before Awake). Input goes through the host's commands (Host.Run).
	/// </summary>
	static class GuiScene
	{
		public static Camera Start()
		{
			// Reset first. It destroys the previous test's objects, so the touch handler and
			// camera made below are the only ones.
			StandIn.Reset();
			// The font repository is a game singleton whose objects the reset has just destroyed: start it anew.
			typeof(TFontRepository).GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			new GameObject("TouchHandler").AddComponent<TouchHandler>();
			GameObject go = new GameObject("ScreenCamera");
			go.tag = "MainCamera";
			// The camera sits ten units in front of the origin, facing widgets placed at z 0. An
			// orthographicSize of 5 makes the view 10 units high.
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
			// Inactive so T's Awake waits for setup. The collider is added first so it is already
			// there when T wakes.
			go.SetActive(false);
			go.AddComponent<BoxCollider>();
			T component = go.AddComponent<T>();
			setup(component);
			go.SetActive(true);
			return component;
		}
	}
}
