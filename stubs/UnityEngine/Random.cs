// Stand-in for Unity 4's UnityEngine (engine not available here): Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random(System.Environment.TickCount);

		// 0..1, both ends included.
		public static float value { get { return s_Rng.Next(0, 16777217) / 16777216f; } }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// Max excluded; an empty range gives min.
		public static int Range(int min, int max) { return max > min ? s_Rng.Next(min, max) : min; }
	}
}
