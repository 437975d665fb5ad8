using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The project's scenes and prefabs, written in code in place of Unity's scene and prefab assets.
/// Each area registers its scene setups and prefab builders with the engine stand-in.
/// </summary>
public static partial class Views
{
	public static void Register()
	{
		RegisterLaunch();
		RegisterReadStage();
		RegisterCover();
		RegisterCoverForms();
		RegisterMain();
		RegisterMainForms();
		RegisterEditor();
		RegisterTestScenes();
	}

	static partial void RegisterLaunch();
	static partial void RegisterReadStage();
	static partial void RegisterCover();
	static partial void RegisterCoverForms();
	static partial void RegisterMain();
	static partial void RegisterMainForms();
	static partial void RegisterEditor();
	static partial void RegisterTestScenes();

	/// <summary>The board as text for the host's <c>screen</c>, or null outside a run.</summary>
	public static string Board()
	{
		string text = null;
		DescribeBoard(ref text);
		return text;
	}

	static partial void DescribeBoard(ref string text);

	public static GameObject Node(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static Button Btn(Transform parent, string name, UnityAction onClick)
	{
		GameObject go = Node(name, parent, typeof(Image));
		Button btn = go.AddComponent<Button>();
		if (onClick != null)
			btn.onClick.AddListener(onClick);
		return btn;
	}

	public static Text Label(Transform parent, string name, string text = "")
	{
		Text label = Node(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static T Blank<T>() where T : UnityEngine.Object
	{
		return Resources.Load<T>("blank");
	}
}
