// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject, Transform,
// RectTransform and Canvas. The hierarchy, active flags and components are kept here; the lifecycle runs in Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string m_Name = "";

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else m_Name = value ?? ""; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// as in Unity: a destroyed object equals null
		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null || (object)y == null)
				return ((object)x == null || x.destroyed) && ((object)y == null || y.destroyed);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return id; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		// at the end of the frame
		public static void Destroy(Object obj) { Engine.DestroyLater(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// the components of active objects in the scene, in creation order
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component c in Engine.components)
				if (c is T && !c.destroyed && c.gameObject.activeInHierarchy)
					found.Add((T)(object)c);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		// lifecycle state: Awake sent, Start sent, OnEnable sent without OnDisable since
		internal bool awoken, started, onEnabled;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		// OnEnable/OnDisable when it changes on an awake, active object
		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled != value) { m_Enabled = value; Engine.EnabledChanged(this); } }
		}
		public bool isActiveAndEnabled { get { return m_Enabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		// the method by name, private ones too, after that many seconds of game time
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		// runs to its first yield now; stops when the object is deactivated or destroyed
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool asset = Engine.building > 0;  // made by a prefab builder: not in the scene, never runs
		bool m_Active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Engine.Attach(this, new Transform(), true);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public int layer { get; set; }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (m_Transform.parentT == null || m_Transform.parentT.go.activeInHierarchy); } }

		// Awake and OnEnable (first time) or OnEnable, or OnDisable, for the objects whose activeInHierarchy changes
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		// a RectTransform takes the place of the Transform
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			if (componentType == typeof(RectTransform)) return m_Transform as RectTransform ?? m_Transform.ToRect();
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Engine.Attach(this, (Component)Activator.CreateInstance(componentType, true), false);
			Engine.Wake(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() { T[] all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : default(T); }

		// this object and its descendants in hierarchy order, the inactive ones only when asked
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed) found.Add((T)(object)c);
			foreach (Transform child in go.m_Transform.children)
				Collect(child.go, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parentT)
			{
				if (!t.go.activeInHierarchy) continue;
				object c = t.go.GetComponent(typeof(T));
				if (c != null) return (T)c;
			}
			return default(T);
		}

		// to every script on the object that has the method (private ones too); not to inactive objects
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Engine.Call(c, methodName, value))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// an active object by name, or by path "a/b/c" from an active object named a ("/a/b" from a root); the
		// objects nearest the roots first
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			Queue<Transform> queue = new Queue<Transform>(Engine.roots);
			while (queue.Count > 0)
			{
				Transform t = queue.Dequeue();
				if (!t.go.activeSelf) continue;
				Transform found = t.name == parts[0] ? Transform.Find(t, parts, 1, true) : null;
				if (found != null) return found.go;
				if (!name.StartsWith("/"))
					foreach (Transform child in t.children) queue.Enqueue(child);
			}
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 m_Position, m_Scale = Vector3.one;
		Quaternion m_Rotation = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get { return m_Position; } set { m_Position = value; } }
		public Quaternion localRotation { get { return m_Rotation; } set { m_Rotation = value; } }
		public Vector3 localScale { get { return m_Scale; } set { m_Scale = value; } }

		public Vector3 position
		{
			get { return parentT == null ? m_Position : parentT.TransformPoint(m_Position); }
			set { m_Position = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? m_Rotation : parentT.rotation * m_Rotation; }
			set { m_Rotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentT == null ? m_Scale : Vector3.Scale(parentT.lossyScale, m_Scale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_Position + m_Rotation * Vector3.Scale(m_Scale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(m_Rotation) * (p - m_Position), m_Scale);
		}
		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public void Rotate(Vector3 eulerAngles) { m_Rotation = m_Rotation * Quaternion.Euler(eulerAngles); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		// keeps the world position, rotation and scale unless worldPositionStays is false
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentT) return;
			for (Transform p = parent; p != null; p = p.parentT)
				if (p == this) { Debug.LogError("Cannot make a Transform a child of itself or its children."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			Siblings.Remove(this);
			parentT = parent;
			Siblings.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_Scale = parent == null ? scale : Divide(scale, parent.lossyScale);
			}
			Engine.ActiveChanged(go, was);
		}

		// the list this transform is in: its parent's children, or the scene's roots (none for a prefab's root)
		internal List<Transform> Siblings { get { return parentT != null ? parentT.children : go.asset ? new List<Transform>() : Engine.roots; } }
		public int GetSiblingIndex() { return Siblings.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			List<Transform> list = Siblings;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		// a child by name or by path "a/b", inactive ones too
		public Transform Find(string name) { return Find(this, name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), 0, false); }
		public Transform FindChild(string name) { return Find(name); }
		internal static Transform Find(Transform t, string[] parts, int i, bool activeOnly)
		{
			if (i == parts.Length) return t;
			foreach (Transform child in t.children)
				if (child.name == parts[i] && (!activeOnly || child.go.activeSelf))
				{
					Transform found = Find(child, parts, i + 1, activeOnly);
					if (found != null) return found;
				}
			return null;
		}

		// as Unity's: by index over the live list of children
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}

		internal virtual void CopyFrom(Transform t) { m_Position = t.m_Position; m_Rotation = t.m_Rotation; m_Scale = t.m_Scale; }

		// Unity turns the Transform into a RectTransform when one is added
		internal RectTransform ToRect()
		{
			RectTransform rt = new RectTransform();
			rt.CopyFrom(this);
			rt.go = go;
			rt.parentT = parentT;
			rt.children = children;
			foreach (Transform child in children) child.parentT = rt;
			List<Transform> list = Siblings;
			int i = list.IndexOf(this);
			if (i >= 0) list[i] = rt;
			go.components[go.components.IndexOf(this)] = rt;
			go.m_Transform = rt;
			destroyed = true;
			return rt;
		}
	}

	// anchors, pivot and size as Unity's; the position is kept as the localPosition
	public sealed class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		Rect ParentRect { get { RectTransform p = parentT as RectTransform; return p != null ? p.rect : new Rect(0f, 0f, 0f, 0f); } }

		// the size is the anchors' share of the parent's rect plus sizeDelta; the rect is around the pivot
		public Rect rect
		{
			get
			{
				Rect p = ParentRect;
				float w = p.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, h = p.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}

		// the pivot's position from the anchors' reference point in the parent's rect
		public Vector2 anchoredPosition
		{
			get { Vector2 a = AnchorPoint(); return new Vector2(localPosition.x - a.x, localPosition.y - a.y); }
			set { Vector2 a = AnchorPoint(); localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
		}
		Vector2 AnchorPoint()
		{
			Rect p = ParentRect;
			return new Vector2(p.x + p.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
				p.y + p.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
		}

		internal override void CopyFrom(Transform t)
		{
			base.CopyFrom(t);
			RectTransform r = t as RectTransform;
			if (r == null) return;
			m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_Pivot = r.m_Pivot; m_SizeDelta = r.m_SizeDelta;
		}
	}

	// nothing is drawn: a canvas only tells the host which camera shows its objects (none: world units are screen pixels)
	public sealed class Canvas : Behaviour
	{
		[SerializeField] Camera m_Camera;
		public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
	}
}
