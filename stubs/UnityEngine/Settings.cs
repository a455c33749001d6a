// Stand-in for Unity 4's UnityEngine (engine not available here): QualitySettings (Unity's six default levels) and RenderSettings (values are kept).
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] levels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level;
		public static int vSyncCount;
		public static float shadowDistance;

		static QualitySettings() { Reset(); }
		internal static void Reset() { level = 3; vSyncCount = 1; shadowDistance = 150f; }

		public static string[] names { get { return (string[])levels.Clone(); } }
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// Only the index is stored. applyExpensiveChanges is ignored, and vSyncCount and
		/// shadowDistance keep their values, unlike Unity, which applies the chosen level's
		/// settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, levels.Length - 1); }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static float fogDensity;

		static RenderSettings() { Reset(); }
		internal static void Reset()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogDensity = 0.01f;
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}
	}
}
