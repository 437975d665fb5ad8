using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene through the host, as the start command does in a new process: the game's static
/// fields get back their first values, and the save folder is emptied unless the save is kept;
/// then <paramref name="save"/> may write a save before the scene loads.
/// </summary>
public static class Play
{
	public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	// the game's static fields as a new process has them, taken before any test runs
	[ModuleInitializer]
	internal static void TakeFirstValues()
	{
		Engine.PersistentDataPath = SaveFolder;
		foreach (Type type in typeof(Host).Assembly.GetTypes())
			if ((type.Namespace == null || !type.Namespace.StartsWith("UnityEngine")) && !type.ContainsGenericParameters)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						firstValues[f] = f.GetValue(null);
	}

	public static void Start(string scene, Action save = null, bool keepSave = false)
	{
		Engine.PersistentDataPath = SaveFolder;
		if (!keepSave && Directory.Exists(SaveFolder))
			Directory.Delete(SaveFolder, true);
		Directory.CreateDirectory(SaveFolder);
		foreach (KeyValuePair<FieldInfo, object> first in firstValues)
			first.Key.SetValue(null, first.Value);
		// the save folder's path stays the same, so PlayerPrefs must drop what it read from the last test's save
		Engine.Reset();
		if (save != null)
			save();
		Host.Start(scene);
	}

	public static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += Host.Execute(command);
		return output;
	}
}
