using UnityEngine;

/// <summary>
/// The converter scene: one object with ReadStage, whose Start writes the .bytes tables.
/// </summary>
public static partial class Views
{
	static partial void RegisterReadStage()
	{
		Engine.Scenes["ReadStage"] = SetupReadStage;
	}

	static void SetupReadStage()
	{
		Node("ReadStage", null, typeof(ReadStage));
	}
}
