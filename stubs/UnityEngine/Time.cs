// Stand-in for UnityEngine.Time (Unity is not available here): the frame clock that StandIn.Frame advances (summed in double, so 30 frames of 1/30 make 1 second).
namespace UnityEngine
{
	public static class Time
	{
		private static double clock, levelClock;


		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get { return (float)levelClock; } }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			clock += dt;
			levelClock += dt;
			time = (float)clock;
			realtimeSinceStartup = time;
			frameCount++;
		}

		internal static void LevelLoaded()
		{
			levelClock = 0.0;
		}

		internal static void Reset()
		{
			deltaTime = 0f;
			clock = levelClock = 0.0;
			time = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
