// Stand-in for UnityEngine.Time: simulated time, advanced by Engine.Frame (1/30 s a frame), not the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, realtime;

		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }
		public static float timeScale { get; set; }
		public static float realtimeSinceStartup => (float)realtime;
		internal static int frameCount;

		static Time() => Reset();

		internal static void Reset()
		{
			now = realtime = 0;
			frameCount = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			deltaTime = 1 / 30f;
		}
	}
}
