using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as a player would, with the example's level builders, in a fresh world: statics
/// of the game and the example back to their first values (as at a new start of the program), a
/// temporary data folder and prefs file.
/// </summary>
public static class Game
{
	public static string DataPath { get; private set; }

	public static void Start(string config = null, bool logo = false)
	{
		DataPath = Directory.CreateTempSubdirectory("mtb").FullName;
		Directory.CreateDirectory(Path.Combine(DataPath, "Saves"));
		File.WriteAllText(Path.Combine(DataPath, "config.xml"),
			config ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.xml")));
		Restart(logo);
	}

	/// <summary>Starts the game again with the same data folder and prefs, as its next run.</summary>
	public static void Restart(bool logo = false)
	{
		Host.Reset();
		foreach (Type type in new[] { typeof(Starter).Assembly, typeof(Program).Assembly }.SelectMany(a => a.GetTypes()))
			ResetStatics(type);
		Host.SetDataPath(DataPath);
		Host.SetPrefsPath(Path.Combine(DataPath, "prefs.txt"));
		Program.RegisterLevels();
		if (logo) Program.BuildLogo();
		else Application.LoadLevel(1);
		Host.RunFrames(5);
	}

	static readonly System.Collections.Generic.Dictionary<FieldInfo, object> firstValues = new System.Collections.Generic.Dictionary<FieldInfo, object>();
	static readonly System.Collections.Generic.Dictionary<FieldInfo, System.Collections.Hashtable> firstItems = new System.Collections.Generic.Dictionary<FieldInfo, System.Collections.Hashtable>();

	// Statics go back to the values their initialisers gave; a collection gets back its first items.
	static void ResetStatics(Type type)
	{
		if (type.IsGenericTypeDefinition) return;
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.IsLiteral) continue;
			if (!firstValues.ContainsKey(f) && (firstValues[f] = f.GetValue(null)) is System.Collections.IDictionary d)
				firstItems[f] = new System.Collections.Hashtable(d);
			object first = firstValues[f];
			if (!f.IsInitOnly) f.SetValue(null, first);
			if (first is UnityEngine.Object) continue;
			first?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(first, null);
			if (firstItems.TryGetValue(f, out System.Collections.Hashtable items))
				foreach (System.Collections.DictionaryEntry e in items) ((System.Collections.IDictionary)first).Add(e.Key, e.Value);
		}
	}

	/// <summary>The active object of that name; fails the test when there is none.</summary>
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go;
	}

	public static T Get<T>() where T : UnityEngine.Object
	{
		T found = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
		Assert.True(found != null, "no " + typeof(T).Name);
		return found;
	}

	public static void AssertNoExceptions()
	{
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions.Select(e => e.ToString())));
	}
}
