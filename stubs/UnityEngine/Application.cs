// Stand-in for Unity 4's UnityEngine (engine not available here): Application, RuntimePlatform, LogType, UnityException.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

	public enum LogType { Error, Warning, Log, Exception }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_LogCallback;

		public static string dataPath { get { return Host.s_DataPath; } }
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static int loadedLevel { get; internal set; }

		public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }

		// The level is built at the end of the current frame (or at the start of the next one when asked between frames).
		public static void LoadLevel(int index) { PlayerLoop.RequestLevel(index); }

		public static void Quit()
		{
			if (Host.QuitRequested) return;
			Host.QuitRequested = true;
			PlayerLoop.SendToAll("OnApplicationQuit");
		}

		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
