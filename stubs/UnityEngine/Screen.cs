// Stand-in for UnityEngine.Screen (Unity is not available here): a settable screen size (960x640 by default) and sleep setting.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
