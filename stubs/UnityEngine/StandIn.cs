// Stand-in host handle (Unity is not available here): the host's scene and prefab tables and its one way to drive the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// The host's handle on the stand-in engine (example/ and tests drive the game only through this).
	public static class StandIn
	{
		/// Build index -> creates that scene's root GameObjects (host fills). Application.LoadLevel runs it at the end of the frame.
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		/// Resources.Load path -> fills the prefab asset GameObject given (host fills).
		public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
		/// Called during a scene/prefab load with the components just created, before any Awake (components it adds come in a later call).
		public static Action<IList<Component>> BeforeAwake;
		/// Every exception a script callback threw (also logged "[Exception] ...").
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// Set by Application.Quit (after it saved PlayerPrefs): the host should stop.
		public static bool QuitRequested { get; internal set; }

		/// What Physics.Raycast(All) and the mouse messages hit (the last Click target).
		public static GameObject Pointed { get { return Input.m_pointed; } }

		/// Advances one frame: input, OnMouse*, Start, Update, coroutines, Invoke, LateUpdate, OnGUI, destroys, level loads.
		public static void Frame(float deltaTime = 1f / 30f)
		{
			Engine.Frame(deltaTime);
		}

		/// Points at target now; the next frame presses mouse button 0 and one touch (OnMouseDown to target), the frame after releases them (OnMouseUp, OnMouseUpAsButton).
		public static void Click(GameObject target)
		{
			Input.QueueClick(target);
		}

		/// Points at target now; the next frame presses there (as Click), each of the next steps frames moves the finger and the mouse on by delta/steps
		/// screen pixels (touch phase Moved, mouse button held), the frame after releases them where the drag ended.
		public static void Drag(GameObject target, Vector2 delta, int steps)
		{
			Input.QueueDrag(target, delta, steps);
		}

		/// GUI.Button with that text returns true during the next frame's OnGUI (its MouseUp event).
		public static void PressGuiButton(string label)
		{
			GUI.m_answeredLabels.Remove(label);
			GUI.m_pendingLabels.Add(label);
		}

		/// Whether a GUI.Button with that text took its last press.
		public static bool GuiButtonPressed(string label)
		{
			return GUI.m_answeredLabels.Contains(label);
		}

		/// Key down in the next frame (GetKeyDown/GetKey, anyKey, Event.current KeyDown in OnGUI), up the frame after.
		public static void Key(KeyCode key)
		{
			Input.QueueKey(key);
		}

		/// Input.acceleration is a strong shake for the next frame.
		public static void Shake()
		{
			Input.QueueShake();
		}

		/// Destroys every object; clears time, input, pending loads and destroys, cached resources, Exceptions and QuitRequested (tests).
		public static void Reset()
		{
			Engine.Reset();
			Resources.Reset();
			Input.Reset();
			GUI.m_pendingLabels.Clear();
			GUI.m_answeredLabels.Clear();
			Time.Reset();
			PlayerPrefs.Reset();
			Application.m_loadedLevel = 0;
			QuitRequested = false;
			Exceptions.Clear();
		}
	}
}
