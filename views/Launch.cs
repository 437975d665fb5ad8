using UnityEngine;

public static partial class Views
{
	static partial void RegisterLaunch()
	{
		Engine.Scenes["Launch"] = SetupLaunch;
	}

	/// <summary>The boot scene: the launch screen, a full-screen button that goes on to the title.</summary>
	static void SetupLaunch()
	{
		Launch launch = Node("Launch", null).AddComponent<Launch>();
		Btn(launch.transform, "Button", launch.Btn_OnClicked);
	}
}
