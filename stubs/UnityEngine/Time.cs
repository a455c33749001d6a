// Stand-in for Unity 4's UnityEngine (engine not available here): Time (simulated: every frame lasts Host.FrameTime unscaled seconds).
namespace UnityEngine
{
	public static class Time
	{
		static double s_Time, s_LevelStart;
		static float s_DeltaTime, s_FixedDeltaTime = 0.02f, s_TimeScale = 1f;
		static int s_FrameCount;

		// Inside FixedUpdate deltaTime is the fixed step, as in Unity.
		public static float deltaTime { get { return PlayerLoop.InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = value; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }
		public static float time { get { return (float)s_Time; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelStart); } }
		public static int frameCount { get { return s_FrameCount; } }

		internal static double timeExact { get { return s_Time; } }

		internal static void BeginFrame(float unscaled)
		{
			s_FrameCount++;
			s_DeltaTime = unscaled * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void LevelLoaded() { s_LevelStart = s_Time; }

		internal static void Reset()
		{
			s_Time = s_LevelStart = 0;
			s_DeltaTime = 0f;
			s_FixedDeltaTime = 0.02f;
			s_TimeScale = 1f;
			s_FrameCount = 0;
		}
	}
}
