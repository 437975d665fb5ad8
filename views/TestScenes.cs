/*
 * Builds three test scenes in code and registers each by the name that Play.Start uses. Each setup
 * creates the nodes its test component reads and assigns them to that component's fields.
 * TestAnimation gets two orthographic cameras and a target under a Canvas. TestNumChange gets a
 * Num label, and PlayerUni2D gets one child per pose.
 */
using UnityEngine;

public static partial class Views
{
	static partial void RegisterTestScenes()
	{
		Engine.Scenes["TestAnimation"] = SetupTestAnimation;
		Engine.Scenes["TestNumChange"] = SetupTestNumChange;
		Engine.Scenes["PlayerUni2D"] = SetupPlayerUni2D;
	}

	static void SetupTestAnimation()
	{
		GameObject mainCamera = Node("Main Camera", null, typeof(Camera));
		mainCamera.GetComponent<Camera>().orthographic = true;
		GameObject uiCamera = Node("UICamera", null, typeof(Camera));
		uiCamera.GetComponent<Camera>().orthographic = true;
		// Target is placed under a Canvas, while the cameras and Pet stay at the root.
		Transform target = Node("Target", Node("Canvas", null).transform).transform;
		TestAnimation test = Node("Pet", null, typeof(Animator)).AddComponent<TestAnimation>();
		test.trsTarget = target;
		test.mainCamera = mainCamera.transform;
		test.uiCamera = uiCamera.transform;
	}

	static void SetupTestNumChange()
	{
		TestNumChange test = Node("TestNumChange", null).AddComponent<TestNumChange>();
		// Num starts with the text "0".
		test.text = Label(Node("Canvas", null).transform, "Num", "0");
		test.clip = Blank<AudioClip>();
	}

	static void SetupPlayerUni2D()
	{
		PlayerUni2D player = Node("Player", null).AddComponent<PlayerUni2D>();
		// The array order sets the trs indexes, from Idle 0 and Run 1 up to Flat 7.
		string[] poses = { "Idle", "Run", "Action_L", "Action_U", "Action_D", "Jump", "Trip", "Flat" };
		player.trs = new Transform[poses.Length];
		for (int i = 0; i < poses.Length; i++)
			player.trs[i] = Node(poses[i], player.transform).transform;
	}
}
