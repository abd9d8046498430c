// Stand-in for UnityEngine.GUI (Unity is not available here): nothing is drawn; a Button is pressed when the host said so (StandIn.PressGuiButton).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> m_pendingLabels = new List<string>();
		internal static readonly HashSet<string> m_pressedLabels = new HashSet<string>();
		internal static readonly HashSet<string> m_answeredLabels = new HashSet<string>();

		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		internal static void BeginFrame()
		{
			m_pressedLabels.Clear();
			m_pressedLabels.UnionWith(m_pendingLabels);
			m_pendingLabels.Clear();
		}

		/// True during this frame's MouseUp event when the host pressed a button with that text.
		public static bool Button(Rect position, string text)
		{
			bool pressed = Event.current != null && Event.current.type == EventType.MouseUp && text != null && m_pressedLabels.Contains(text);
			if (pressed)
				m_answeredLabels.Add(text);
			return pressed;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		/// Nobody types here: the text comes back unchanged (cut to maxLength).
		public static string TextField(Rect position, string text, int maxLength)
		{
			return text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}
}
