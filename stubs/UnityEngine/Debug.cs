// Stand-in for Unity 4's UnityEngine (engine not available here): Debug (one line on standard output per message, and the log callback).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static bool s_InCallback;

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }

		public static void LogException(Exception exception)
		{
			Host.Exceptions.Add(exception);
			Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		static void Write(LogType type, object message)
		{
			// Plain messages reach the log callback with an empty stack trace, where Unity passes
			// the stack of the logging call.
			Emit(type, message == null ? "Null" : message.ToString(), "");
		}

		static void Emit(LogType type, string condition, string stackTrace)
		{
			string line = type == LogType.Log ? condition : type + ": " + condition;
			Console.WriteLine(line);
			Host.Log.Add(line);
			Application.LogCallback callback = Application.s_LogCallback;
			if (callback == null || s_InCallback) return;
			s_InCallback = true;
			try { callback(condition, stackTrace, type); }
			catch (Exception e) { Console.WriteLine("Exception in log callback: " + e.Message); }
			finally { s_InCallback = false; }
		}
	}
}
