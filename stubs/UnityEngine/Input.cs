// Stand-in for UnityEngine.Input (Unity is not available here): keys, mouse, one touch (a click or a drag) and the accelerometer, as the host's StandIn calls set them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		private static GameObject pendingClick;
		private static bool mouseDown, mouseHeld, mouseUp;
		private static bool shakePending, shaking;
		private static readonly List<Touch> touchList = new List<Touch>();
		/// A host drag: the finger's screen point at the press, how far it goes, in how many frames, and how far it got.
		private static bool pendingDrag, dragging;
		private static Vector3 dragStart;
		private static Vector2 dragDelta;
		private static int dragSteps, dragStep;
		internal static GameObject m_pointed;
		/// The object pressed, if the press hit it (Physics' rule): it gets OnMouseDown on the press frame, OnMouseUp(AsButton) on the release frame.
		internal static GameObject PressedTarget;

		public static bool multiTouchEnabled { get; set; } = true;

		internal static void QueueClick(GameObject target)
		{
			pendingClick = m_pointed = target;
		}

		internal static void QueueDrag(GameObject target, Vector2 delta, int steps)
		{
			QueueClick(target);
			pendingDrag = true;
			dragDelta = delta;
			dragSteps = steps;
		}

		internal static void QueueKey(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		internal static void QueueShake()
		{
			shakePending = true;
		}

		/// Turns what the host asked for into this frame's state: a press, or the release of last frame's press.
		internal static void BeginFrame()
		{
			keysUp.Clear();
			keysUp.UnionWith(keysHeld);
			keysHeld.Clear();
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			keysHeld.UnionWith(pendingKeys);
			pendingKeys.Clear();
			shaking = shakePending;
			shakePending = false;
			touchList.Clear();
			mouseDown = mouseUp = false;
			if (!mouseHeld)
				dragging = false;
			if (mouseHeld && dragging && dragStep < dragSteps)
			{
				dragStep++;
				Touch moved = MakeTouch(TouchPhase.Moved);
				moved.deltaPosition = new Vector2(dragDelta.x / dragSteps, dragDelta.y / dragSteps);
				touchList.Add(moved);
			}
			else if (mouseHeld)
			{
				mouseHeld = false;
				mouseUp = true;
				touchList.Add(MakeTouch(TouchPhase.Ended));
			}
			else if ((object)pendingClick != null)
			{
				m_pointed = pendingClick;
				PressedTarget = Physics.Hits(m_pointed, Physics.DefaultRaycastLayers) ? m_pointed : null;
				pendingClick = null;
				mouseDown = mouseHeld = true;
				dragStart = mousePosition;
				dragStep = 0;
				dragging = pendingDrag;
				pendingDrag = false;
				touchList.Add(MakeTouch(TouchPhase.Began));
			}
			GUI.BeginFrame();
		}

		internal static void EndFrame()
		{
			if (!mouseHeld && !mouseDown)
				PressedTarget = null;
		}

		/// The OnGUI events of this frame: a KeyDown per key pressed, a MouseUp if the host pressed a GUI button, then Repaint.
		internal static List<Event> GuiEvents()
		{
			List<Event> events = new List<Event>();
			foreach (KeyCode key in keysDown)
				events.Add(new Event { type = EventType.KeyDown, keyCode = key });
			if (GUI.m_pressedLabels.Count > 0)
				events.Add(new Event { type = EventType.MouseUp });
			events.Add(new Event { type = EventType.Repaint });
			return events;
		}

		private static Touch MakeTouch(TouchPhase phase)
		{
			Vector3 p = mousePosition;
			return new Touch { fingerId = 0, position = new Vector2(p.x, p.y), deltaPosition = Vector2.zero, tapCount = 1, phase = phase };
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			keysDown.Clear();
			keysHeld.Clear();
			keysUp.Clear();
			pendingClick = null;
			pendingDrag = dragging = false;
			mouseDown = mouseHeld = mouseUp = false;
			shakePending = shaking = false;
			touchList.Clear();
			m_pointed = null;
			PressedTarget = null;
		}

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		/// Unity's key names: "a".."z", "0".."9", "space", "return", "escape", "tab", "backspace", "up", "down", "left", "right".
		private static KeyCode KeyFromName(string name)
		{
			switch (name)
			{
				case "space": return KeyCode.Space;
				case "return": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "tab": return KeyCode.Tab;
				case "backspace": return KeyCode.Backspace;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			if (name != null && name.Length == 1 && ((name[0] >= 'a' && name[0] <= 'z') || (name[0] >= '0' && name[0] <= '9')))
				return (KeyCode)name[0];
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool anyKey { get { return keysHeld.Count > 0 || mouseHeld; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown; } }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// The pointed object's screen point through the camera that shows it, else the screen centre; during a host drag, the press point moved by the drag so far.
		public static Vector3 mousePosition
		{
			get
			{
				if (dragging)
					return dragStart + new Vector3(dragDelta.x * dragStep / dragSteps, dragDelta.y * dragStep / dragSteps, 0f);
				Camera cam = m_pointed ? ShowingCamera(m_pointed) : null;
				if (cam)
					return cam.WorldToScreenPoint(m_pointed.m_transform.position);
				return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			}
		}

		/// The camera that shows an object: the first enabled camera of its scene's tree (a screen keeps its camera under its root), else Camera.main.
		private static Camera ShowingCamera(GameObject go)
		{
			foreach (Camera camera in go.m_transform.root.GetComponentsInChildren<Camera>())
			{
				if (camera.enabled)
					return camera;
			}
			return Camera.main;
		}

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static Touch GetTouch(int index)
		{
			return touchList[index];
		}

		/// At rest the device lies flat (0, 0, -1); a host shake gives (3, 3, -1) for that frame.
		public static Vector3 acceleration { get { return shaking ? new Vector3(3f, 3f, -1f) : new Vector3(0f, 0f, -1f); } }
	}
}
