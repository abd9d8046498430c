// Stand-in for UnityEngine.Event (Unity is not available here): the GUI event OnGUI is called for (a KeyDown per key pressed, then Repaint).
namespace UnityEngine
{
	public class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public bool alt { get; set; }
	}
}
