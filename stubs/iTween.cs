// Stands in for iTween (the tweening library: each call adds an iTween MonoBehaviour to the tweened GameObject).
// Only the calls, keys and ease types the scripts use. Tweens run in Update over the simulated Time.deltaTime:
// position (to a point, or along a "path" of straight segments at a "speed"), scale, the colour of the object's
// Graphic or SpriteRenderer (children included), position shakes; "time" (default 1 s), "delay", "easetype"
// (default linear), "looptype" "pingPong", "name". "onupdate"/"oncomplete" are sent by GameObject.SendMessage to
// the object or to "onupdatetarget"/"oncompletetarget", with "oncompleteparams". Keys are read case-insensitively.
// A tween of the same kind starting on an object ends the one running there, or is dropped if it is identical.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutCubic, easeOutElastic, easeOutQuart, easeInQuart }

	Hashtable args;
	string type, tweenName;
	float time, delay, runningTime, percentage;
	EaseType ease;
	bool pingPong, running, reverse, done;
	Vector3[] v;     // from, to (shake: start, amount)
	Vector3[] path;
	Color colorFrom, colorTo;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, new Hashtable { { "position", position }, { "time", time } });
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "move");
	}

	// The object is put at "position" now and moves back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Vector3 back = target.transform.position;
		target.transform.position = (Vector3)args["position"];
		args["position"] = back;
		Launch(target, args, "move");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "scale");
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 back = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, new Hashtable { { "scale", back }, { "time", time } }, "scale");
	}

	public static void ColorTo(GameObject target, Color color, float time)
	{
		ColorTo(target, new Hashtable { { "color", color }, { "time", time } });
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		ForChildren(target, args, ColorTo);
		Launch(target, args, "color");
	}

	public static void ColorFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		ForChildren(target, args, ColorFrom);
		Color back = ColorOf(target);
		Paint(target, (Color)args["color"]);
		args["color"] = back;
		Launch(target, args, "color");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, new Hashtable { { "amount", amount }, { "time", time } });
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "shake");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in On(target))
			t.Dispose();
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween t in On(target))
			if (t.tweenName == name)
				t.Dispose();
	}

	// the tweens on the object itself
	static List<iTween> On(GameObject o)
	{
		return new List<iTween>(o.GetComponentsInChildren<iTween>(true)).FindAll(t => t.gameObject == o);
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args)
			clean[e.Key.ToString().ToLower()] = e.Value;
		return clean;
	}

	// Each child gets the same colour tween, without callbacks.
	static void ForChildren(GameObject target, Hashtable args, Action<GameObject, Hashtable> tween)
	{
		for (int i = 0; i < target.transform.childCount; i++)
		{
			Hashtable copy = (Hashtable)args.Clone();
			copy["ischild"] = true;
			tween(target.transform.GetChild(i).gameObject, copy);
		}
	}

	static Color ColorOf(GameObject o)
	{
		Graphic g = o.GetComponent<Graphic>();
		SpriteRenderer s = o.GetComponent<SpriteRenderer>();
		return g != null ? g.color : s != null ? s.color : new Color();
	}

	static void Paint(GameObject o, Color c)
	{
		Graphic g = o.GetComponent<Graphic>();
		SpriteRenderer s = o.GetComponent<SpriteRenderer>();
		if (g != null)
			g.color = c;
		else if (s != null)
			s.color = c;
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.type = type;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.pingPong = args.Contains("looptype") && args["looptype"].ToString().ToLower() == "pingpong";
		t.tweenName = args["name"] as string;
	}

	void Update()
	{
		if (done)
			return;
		if (!running)
		{
			if (delay > 0)
			{
				delay -= Time.deltaTime;
				return;
			}
			ConflictCheck();
			if (done)
				return;
			Generate();
			running = true;
		}
		if (reverse ? percentage > 0 : percentage < 1)
		{
			Apply();
			CallBack("onupdate");
			runningTime += Time.deltaTime;
			percentage = reverse ? 1 - runningTime / time : runningTime / time;
		}
		else
		{
			percentage = percentage > 0.5f ? 1 : 0;
			Apply();
			if (pingPong)
			{
				reverse = !reverse;
				runningTime = 0;
			}
			else
				Dispose();
			CallBack("oncomplete");
		}
	}

	void ConflictCheck()
	{
		foreach (iTween t in On(gameObject))
		{
			if (t == this || !t.running || t.type != type)
				continue;
			bool same = t.args.Count == args.Count;
			foreach (DictionaryEntry e in args)
				same = same && t.args.Contains(e.Key) && Equals(t.args[e.Key], e.Value);
			if (same)
			{
				Dispose();
				return;
			}
			t.Dispose();
		}
	}

	void Generate()
	{
		switch (type)
		{
			case "move":
				if (args.Contains("path"))
				{
					Vector3[] p = (Vector3[])args["path"];
					if (transform.position != p[0])
					{
						Vector3[] q = new Vector3[p.Length + 1];
						q[0] = transform.position;
						p.CopyTo(q, 1);
						p = q;
					}
					path = p;
					if (args.Contains("speed"))
						time = Length(path) / Convert.ToSingle(args["speed"]);
				}
				else
					v = new Vector3[] { transform.position, (Vector3)args["position"] };
				break;
			case "scale":
				v = new Vector3[] { transform.localScale, (Vector3)args["scale"] };
				break;
			case "shake":
				v = new Vector3[] { transform.position, (Vector3)args["amount"] };
				break;
			case "color":
				colorFrom = ColorOf(gameObject);
				colorTo = (Color)args["color"];
				break;
		}
	}

	// At the end (percentage 1) the exact end value is set.
	void Apply()
	{
		float e = Ease(percentage);
		switch (type)
		{
			case "move":
				if (path != null)
					transform.position = Along(path, Mathf.Clamp01(e));
				else
					transform.position = percentage == 1 ? v[1] : Vector3.LerpUnclamped(v[0], v[1], e);
				break;
			case "scale":
				transform.localScale = percentage == 1 ? v[1] : Vector3.LerpUnclamped(v[0], v[1], e);
				break;
			case "shake":
				// random offsets within the amount, shrinking to none at the end
				float d = 1 - percentage;
				transform.position = v[0] + new Vector3(UnityEngine.Random.Range(-v[1].x * d, v[1].x * d),
					UnityEngine.Random.Range(-v[1].y * d, v[1].y * d), UnityEngine.Random.Range(-v[1].z * d, v[1].z * d));
				break;
			case "color":
				Paint(gameObject, percentage == 1 ? colorTo : Color.LerpUnclamped(colorFrom, colorTo, e));
				break;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutCubic: t--; return t * t * t + 1;
			case EaseType.easeOutQuart: t--; return 1 - t * t * t * t;
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutElastic:
				return t == 0 || t == 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3)) + 1;
			default: return t;
		}
	}

	void CallBack(string kind)
	{
		if (!args.Contains(kind) || args.Contains("ischild"))
			return;
		GameObject target = args.Contains(kind + "target") ? (GameObject)args[kind + "target"] : gameObject;
		target.SendMessage((string)args[kind], args[kind + "params"], SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		running = false;
		done = true;
		Destroy(this);
	}

	// A point at t (0..1) along the path's straight segments, by distance.
	static Vector3 Along(Vector3[] p, float t)
	{
		float d = t * Length(p);
		for (int i = 1; i < p.Length; i++)
		{
			float s = Vector3.Distance(p[i - 1], p[i]);
			if (d <= s && s > 0)
				return Vector3.Lerp(p[i - 1], p[i], d / s);
			d -= s;
		}
		return p[p.Length - 1];
	}

	static float Length(Vector3[] p)
	{
		float length = 0;
		for (int i = 1; i < p.Length; i++)
			length += Vector3.Distance(p[i - 1], p[i]);
		return length;
	}
}
