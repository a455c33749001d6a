// Stand-in for Unity 4's UnityEngine (engine not available here): Screen (a fixed 1280x720 window).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool lockCursor, showCursor;

		static Screen() { Reset(); }
		internal static void Reset() { width = 1280; height = 720; lockCursor = false; showCursor = true; }
	}
}
