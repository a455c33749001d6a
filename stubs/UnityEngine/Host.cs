// Stand-in for the Unity 4 editor and player host (engine not available here): Host's core part (world reset, frames, levels, records).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class Host
	{
		internal static string s_DataPath = DefaultDataPath();

		public static float FrameTime { get; set; } = 0.02f;
		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static List<string> Log { get; } = new List<string>();
		public static List<string> OpenedUrls { get; } = new List<string>();
		public static bool QuitRequested { get; internal set; }

		static string DefaultDataPath() { return Path.GetFullPath("Data").Replace('\\', '/'); }

		// Destroys every object (their OnDisable/OnDestroy run) and brings time, levels and records back to the start.
		public static void Reset()
		{
			PlayerLoop.Clear();
			Time.Reset();
			Application.loadedLevel = 0;
			Application.s_LogCallback = null;
			s_DataPath = DefaultDataPath();
			FrameTime = 0.02f;
			Platform = RuntimePlatform.WindowsPlayer;
			QuitRequested = false;
			Exceptions.Clear();
			Log.Clear();
			OpenedUrls.Clear();
			ResetServices();
			OVRDevice.Reset();
			SixenseInput.connected.Clear();
			XInputDotNetPure.GamePad.connected.Clear();
		}

		static partial void ResetServices();

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) PlayerLoop.Frame();
		}

		// Application.LoadLevel(n) destroys what DontDestroyOnLoad does not keep, then calls build; the new scripts wake after it returns.
		public static void RegisterLevel(int n, Action build) { PlayerLoop.Levels[n] = build; }

		public static void SetDataPath(string path) { s_DataPath = path; }
	}
}
