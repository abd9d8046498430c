// Stand-in for UnityEngine.SleepTimeout (Unity is not available here): the values Screen.sleepTimeout takes.
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
