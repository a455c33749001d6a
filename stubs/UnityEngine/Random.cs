// Stand-in for Unity 4's UnityEngine (engine not available here): Random.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// 0..1, both ends included.
		public static float value { get { return s_Rng.Next(0, 16777217) / 16777216f; } }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// Max excluded; an empty range gives min.
		public static int Range(int min, int max) { return max > min ? s_Rng.Next(min, max) : min; }

		public static Vector3 insideUnitSphere
		{
			get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; }
		}
		public static Vector3 onUnitSphere
		{
			get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1e-4f); return v.normalized; }
		}
	}
}
