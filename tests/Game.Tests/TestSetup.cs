using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene through the host, as the start command does, with the save in a fresh temp folder.
/// </summary>
public static class Play
{
	public static void Start(string scene)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		Engine.PersistentDataPath = dir;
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
