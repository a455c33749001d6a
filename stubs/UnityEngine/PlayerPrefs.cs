// Stand-in for Unity 4's UnityEngine (engine not available here): PlayerPrefs, kept in a plain text file at the path the host sets (memory only without one).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value keeps its kind (i, f or s): as in Unity, reading a key of another kind gives the default.
		static readonly Dictionary<string, KeyValuePair<char, string>> values = new Dictionary<string, KeyValuePair<char, string>>();
		static string path;
		static bool loaded;

		// A new path, or a reset, makes the next use read the file again.
		internal static void Open(string file) { path = file; loaded = false; }
		internal static void Reload() { loaded = false; }

		static void Load()
		{
			if (loaded) return;
			loaded = true;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length == 3 && p[0].Length == 1) values[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
			}
		}

		public static void Save()
		{
			Load();
			if (path == null) return;
			var sb = new StringBuilder();
			foreach (var kv in values) sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		// Written through at once, but only when the value changes.
		static void Set(string key, char kind, string value)
		{
			Load();
			KeyValuePair<char, string> old;
			if (values.TryGetValue(key, out old) && old.Key == kind && old.Value == value) return;
			values[key] = new KeyValuePair<char, string>(kind, value);
			Save();
		}

		static string Get(string key, char kind)
		{
			Load();
			KeyValuePair<char, string> v;
			return values.TryGetValue(key, out v) && v.Key == kind ? v.Value : null;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void DeleteAll() { Load(); values.Clear(); Save(); }
	}
}
