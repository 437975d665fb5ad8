// Stand-in for the Unity player: loads a scene (Launch unless named), then plays it with typed commands from standard
// input, one a line, running one frame after each. Script logs go to Player.log; errors to stderr (see Debug).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	const string Usage = "commands: click PATH | hold PATH SECONDS | tap X Y [right] | key K | wait SECONDS | screen | quit\n";

	public static int Main(string[] args)
	{
		Views.Register();
		Start(args.Length > 0 ? args[0] : "Launch");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Execute(line));
		Execute("quit");
		return 0;
	}

	public static void Start(string scene)
	{
		Engine.Reset();
		Views.Register();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	// runs one command, then one frame (not after quit or a usage error); returns what it printed
	public static string Execute(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string rest = line.Trim().Substring(w[0].Length).Trim(), output = "";
		float a, b;
		KeyCode key;
		if (w[0] == "click" && w.Length > 1)
			output = Click(rest, 0f);
		else if (w[0] == "hold" && w.Length > 2 && Number(w[w.Length - 1], out a))
			output = Click(rest.Substring(0, rest.Length - w[w.Length - 1].Length).Trim(), a);
		else if (w[0] == "tap" && (w.Length == 3 || w.Length == 4 && w[3] == "right") && Number(w[1], out a) && Number(w[2], out b))
			Tap(new Vector3(a, b, 0f), w.Length == 4 ? 1 : 0);
		else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(w[1][0]))
		{
			// held for a frame, then released
			Engine.Frame();
			Input.ReleaseKey(key);
		}
		else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out a))
			Engine.Wait(a);
		else if (w[0] == "screen" && w.Length == 1)
			output = Describe();
		else if (w[0] == "quit")
		{
			// leaving the app pauses it, as on a phone
			Engine.Broadcast("OnApplicationPause", true);
			return "";
		}
		else
			return Usage;
		Engine.Frame();
		return output;
	}

	static bool Number(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

	// press on the object (or what handles pointers above it, or else the topmost handler inside it), a frame
	// (or the hold), release: pointer down/up/click handlers, Button.onClick, OnMouseDown/Up/UpAsButton, and the mouse
	// button at the object's screen point; the release's events come in the next frame, before the scripts' Update,
	// so what they make starts in the frame after
	static string Click(string path, float hold)
	{
		GameObject go = Find(path);
		if (go == null) return "no active object " + path + "\n";
		GameObject hit = Hit(go);
		Vector3 pos = ScreenPoint(hit.transform);
		PointerEventData data = new PointerEventData { pressPosition = pos, button = PointerEventData.InputButton.Left };
		Input.mousePosition = pos;
		Input.Press(0);
		Send<IPointerDownHandler>(hit, h => h.OnPointerDown(data));
		hit.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		if (hold > 0f) Engine.Wait(hold);
		else Engine.Frame();
		Input.Release(0);
		Input.events = () =>
		{
			Send<IPointerUpHandler>(hit, h => h.OnPointerUp(data));
			Send<IPointerClickHandler>(hit, h => h.OnPointerClick(data));
			hit.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			hit.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
		};
		Engine.Frame();
		return "";
	}

	// GameObject.Find, where a path segment #N is the N-th child (for the clones of one prefab side by side)
	static GameObject Find(string path)
	{
		int i = path.IndexOf("/#");
		GameObject go = GameObject.Find(i < 0 ? path : path.Substring(0, i));
		if (i < 0) return go;
		foreach (string s in path.Substring(i + 1).Split('/'))
		{
			int n;
			Transform t = go == null ? null : !s.StartsWith("#") ? go.transform.Find(s)
				: int.TryParse(s.Substring(1), out n) && n < go.transform.childCount ? go.transform.GetChild(n) : null;
			go = t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
		return go;
	}

	static bool Handles(GameObject go)
	{
		return go.components.Any(c => c is IEventSystemHandler && c is Behaviour && ((Behaviour)c).isActiveAndEnabled && !c.destroyed);
	}

	static GameObject Hit(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (Handles(t.gameObject)) return go;
		GameObject top = null;
		foreach (Transform t in go.GetComponentsInChildren<Transform>())
			if (Handles(t.gameObject)) top = t.gameObject;
		return top ?? go;
	}

	// as the EventSystem: to the handlers on the nearest object upward that has any
	static void Send<T>(GameObject hit, Action<T> handle) where T : IEventSystemHandler
	{
		for (Transform t = hit.transform; t != null; t = t.parent)
		{
			List<T> handlers = t.gameObject.components.Where(c => c is T && c is Behaviour && ((Behaviour)c).isActiveAndEnabled && !c.destroyed).Cast<T>().ToList();
			if (handlers.Count == 0) continue;
			foreach (T h in handlers)
				try { handle(h); }
				catch (Exception e) { Debug.LogException(e); }
			return;
		}
	}

	// through the camera of the outermost Canvas above it (none: world units are pixels), or the main camera
	static Vector3 ScreenPoint(Transform t)
	{
		Canvas canvas = null;
		for (Transform p = t; p != null; p = p.parent)
			canvas = p.GetComponent<Canvas>() ?? canvas;
		Camera cam = canvas != null ? canvas.worldCamera : Camera.main;
		Vector3 pos = cam != null ? cam.WorldToScreenPoint(t.position) : t.position;
		return new Vector3(pos.x, pos.y, 0f);
	}

	// a screen tap: the mouse button down for a frame and up for the next, and the click to the active pointer-click
	// handlers that are not buttons (such as the board's raycast receiver) in that next frame
	static void Tap(Vector3 pos, int button)
	{
		PointerEventData data = new PointerEventData { pressPosition = pos, button = (PointerEventData.InputButton)button };
		List<Component> receivers = Engine.components.Where(c => c is IPointerClickHandler && !(c is Selectable) && c is Behaviour && ((Behaviour)c).isActiveAndEnabled && !c.destroyed).ToList();
		Input.mousePosition = pos;
		Input.Press(button);
		foreach (Component c in receivers)
			if (c is IPointerDownHandler) Guard(() => ((IPointerDownHandler)c).OnPointerDown(data));
		Engine.Frame();
		Input.Release(button);
		Input.events = () =>
		{
			foreach (Component c in receivers)
				if (!c.destroyed && ((Behaviour)c).isActiveAndEnabled)
				{
					if (c is IPointerUpHandler) Guard(() => ((IPointerUpHandler)c).OnPointerUp(data));
					Guard(() => ((IPointerClickHandler)c).OnPointerClick(data));
				}
		};
		Engine.Frame();
	}

	static void Guard(Action a)
	{
		try { a(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	// the active objects as an indented tree, with their Text texts and Animator integers, then the board
	static string Describe()
	{
		StringBuilder o = new StringBuilder();
		foreach (Transform root in Engine.roots.ToArray())
			Tree(root, 0, o);
		string board = Views.Board();
		if (board != null)
			o.Append(board.EndsWith("\n") ? board : board + "\n");
		return o.ToString();
	}

	static void Tree(Transform t, int depth, StringBuilder o)
	{
		if (!t.gameObject.activeSelf) return;
		o.Append(' ', depth * 2).Append(t.name);
		Text text = t.GetComponent<Text>();
		if (text != null && text.text != "")
			o.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
		Animator animator = t.GetComponent<Animator>();
		if (animator != null)
			foreach (KeyValuePair<string, int> p in animator.integers)
				o.Append(' ').Append(p.Key).Append('=').Append(p.Value);
		o.Append('\n');
		string last = null;
		int count = 0;
		foreach (Transform child in t.children)
		{
			StringBuilder c = new StringBuilder();
			Tree(child, depth + 1, c);
			string tree = c.ToString();
			if (tree == "") continue;
			if (tree == last) { count++; continue; }
			Fold(o, last, count);
			last = tree;
			count = 1;
		}
		Fold(o, last, count);
	}

	// identical siblings side by side are printed once, their first line marked xN
	static void Fold(StringBuilder o, string tree, int count)
	{
		if (tree == null) return;
		int eol = tree.IndexOf('\n');
		o.Append(count > 1 ? tree.Substring(0, eol) + " x" + count + tree.Substring(eol) : tree);
	}
}
