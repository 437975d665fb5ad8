// Stand-in for the Unity player loop: scenes, prefabs, the lifecycle messages, Invoke, coroutines, Instantiate and
// Destroy. Not a Unity type: the host, the views and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.iOS;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();             // scene name -> setup
		public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>(); // Resources path -> builder
		public static Dictionary<string, Type> Assets = new Dictionary<string, Type>();               // path -> placeholder type for Resources.Load(path)
		public static string ProjectRoot = FindProjectRoot();
		public static string PersistentDataPath = DefaultDataPath();
		public static float FrameTime = 1f / 30f;
		// the device, as the host sets it (Reset keeps these)
		public static int ScreenWidth = 720, ScreenHeight = 1280;
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage Language = SystemLanguage.English;
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string ActiveScene { get; private set; }
		// what Unity's console shows in red since Reset: logged errors and exceptions, with their stacks
		public static readonly List<string> Errors = new List<string>();

		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Component> components = new List<Component>();  // scene components in creation order
		internal static int building;  // > 0 while a prefab builder runs
		static bool loading;           // while a scene setup runs: no Awake yet
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static string nextScene;
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		class Invocation { public MonoBehaviour target; public string name; public double at; public float repeat; }

		static string FindProjectRoot()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
			return Directory.GetCurrentDirectory();
		}

		static string DefaultDataPath()
		{
			string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			return Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, "Game");
		}

		public static void Reset()
		{
			foreach (Transform root in roots) Forget(root.go);
			foreach (GameObject go in prefabCache.Values) Forget(go);
			foreach (Object o in placeholders.Values) o.destroyed = true;
			roots.Clear(); components.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			prefabCache.Clear(); placeholders.Clear(); Errors.Clear();
			nextScene = null; building = 0; loading = false; ActiveScene = null;
			Time.Reset(); Input.Reset(); Application.targetFrameRate = -1; PlayerPrefs.Forget(); AndroidJavaObject.Calls.Clear(); Random.Reset();
			NotificationServices.CancelAllLocalNotifications();
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) Forget(child.go);
		}

		// the current scene's objects go, the setup runs, then Awake/OnEnable in creation order
		public static void LoadScene(string name)
		{
			Action setup;
			if (name == null || !Scenes.TryGetValue(name, out setup))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (Transform root in roots.ToArray())
				DestroyNow(root.go);
			components.RemoveAll(c => c.destroyed);
			ActiveScene = name;
			loading = true;
			try { setup(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { loading = false; }
			// Awake and OnEnable run in the order the components were created, an order Unity does
			// not guarantee between objects.
			for (int i = 0; i < components.Count; i++) Wake(components[i]);
		}

		// SceneManager.LoadScene and Application.LoadLevelAsync: at the end of this frame
		internal static void RequestScene(string name) { nextScene = name; }

		public static void Frame()
		{
			Time.frameCount++;
			// Each frame advances simulated time by exactly FrameTime, so the frame length never
			// varies, unlike Unity, where it is measured from the previous frame.
			Time.now += FrameTime;
			Time.delta = FrameTime;
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				if (c.started || !Runs(c)) continue;
				c.started = true;
				Call(c, "OnApplicationPause", false);
				Call(c, "Start");
			}
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-7)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixed = true;
				Pass("FixedUpdate");
				Time.inFixed = false;
			}
			Action input = Input.events;  // the event system's pointer events, before the scripts' Update
			Input.events = null;
			if (input != null) input();
			Pass("Update");
			RunInvokes();
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.endOfFrame && Ready(co)) Step(co);
			Pass("LateUpdate");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.endOfFrame && !co.done) Step(co);
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			components.RemoveAll(c => c.destroyed);
			if (nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				LoadScene(name);
			}
			Input.EndFrame();
		}

		// frames until that much simulated time has passed
		public static void Wait(float seconds)
		{
			double end = Time.now + seconds;
			while (Time.now < end - 1e-6) Frame();
		}

		static bool Runs(Component c)
		{
			Behaviour b = c as Behaviour;
			return b != null && !c.destroyed && c.awoken && b.m_Enabled && c.go.activeInHierarchy;
		}

		static void Pass(string message)
		{
			int n = components.Count;
			for (int i = 0; i < n; i++)
			{
				Component c = components[i];
				if (c.started && Runs(c)) Call(c, message);
			}
		}

		// ---- messages: methods found by name, private ones and those of base classes too

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition);
			return methods[(type, name)] = m;
		}

		// false when the component has no such method; an exception is logged, as Unity's console does
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		// OnApplicationPause, to every running script
		internal static void Broadcast(string message, object arg = null)
		{
			foreach (Component c in components.ToArray())
				if (Runs(c)) Call(c, message, arg);
		}

		// ---- lifecycle

		internal static Component Attach(GameObject go, Component c, bool isTransform)
		{
			c.go = go;
			go.components.Add(c);
			if (isTransform)
			{
				go.m_Transform = (Transform)c;
				if (!go.asset) roots.Add(go.m_Transform);
			}
			else if (!go.asset)
				components.Add(c);
			return c;
		}

		// Awake the first time its object is active, then OnEnable if enabled
		internal static void Wake(Component c)
		{
			if (loading || c.destroyed || c.go.asset || !c.go.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.m_Enabled && !c.onEnabled && !c.destroyed && c.go.activeInHierarchy)
			{
				c.onEnabled = true;
				Call(c, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			if (!c.onEnabled) return;
			c.onEnabled = false;
			Call(c, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Enabled) Wake(b);
			else Disable(b);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.asset) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf) Activate(child.go);
		}

		// OnDisable, and the coroutines stop
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Disable(c);
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeSelf) Deactivate(child.go);
		}

		internal static void DestroyLater(Object o)
		{
			if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		// OnDisable, then OnDestroy for what was awake; the object leaves its parent
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				if (go.activeInHierarchy && !go.asset) Deactivate(go);
				List<Transform> siblings = go.transform.Siblings;
				End(go);
				siblings.Remove(go.transform);
			}
			else if (c is Transform)
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (c != null)
			{
				Disable(c);
				End(c);
				c.go.components.Remove(c);
			}
			else
				o.destroyed = true;
		}

		static void End(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) End(c);
			foreach (Transform child in go.transform.children.ToArray()) End(child.go);
			go.destroyed = true;
		}

		static void End(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StopCoroutines(mb);
			invokes.RemoveAll(i => i.target == mb);
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
		{
			if (Method(target.GetType(), name) == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { target = target, name = name, at = Time.now + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string name)
		{
			invokes.RemoveAll(i => i.target == target && i.name == name);
		}

		// the due calls in time order; a repeating one is due again repeat seconds on
		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.Where(i => i.at <= Time.now + 1e-7).OrderBy(i => i.at).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.repeat > 0f) inv.at += inv.repeat;
				else invokes.Remove(inv);
				Call(inv.target, inv.name);
			}
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner)
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		static bool Ready(Coroutine co)
		{
			if (co.done || Time.frameCount < co.notBefore) return false;
			return Time.now + 1e-7 >= co.wake;
		}

		// runs the routine to its next yield; a yielded IEnumerator (a WWW too) runs nested
		static void Step(Coroutine co)
		{
			co.endOfFrame = false;
			co.wake = 0;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); break; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				co.notBefore = Time.frameCount + 1;
				if (y is WaitForSeconds) co.wake = Time.now + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.notBefore = Time.frameCount; }
				else if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				// Any other yielded value resumes the routine one frame later. Unity waits on some
				// yielded objects, such as a coroutine until it ends; here a yielded object is
				// waited on only if it is an IEnumerator, which runs nested.
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		// ---- prefabs and Instantiate

		internal static GameObject Prefab(string path)
		{
			GameObject go;
			if (prefabCache.TryGetValue(path, out go) && go != null) return go;
			Func<GameObject> build;
			if (!Prefabs.TryGetValue(path, out build)) return null;
			building++;
			try { go = build(); }
			catch (Exception e) { Debug.LogException(e); go = null; }
			finally { building--; }
			if (go != null) prefabCache[path] = go;
			return go;
		}

		// a copy of the whole hierarchy; references inside it point at the copies; Awake/OnEnable run if it is active
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(go, null, map);
			copy.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
			if (copy.activeInHierarchy && !copy.asset) Activate(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(go.name);
			if (go.transform is RectTransform) g.AddComponent(typeof(RectTransform));
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.CopyFrom(go.transform);
			g.layer = go.layer;
			g.SetActive(go.activeSelf);
			map[go] = g;
			map[go.transform] = g.transform;
			foreach (Component c in go.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = Attach(g, (Component)Activator.CreateInstance(c.GetType(), true), false);
			foreach (Transform child in go.transform.children)
				CloneTree(child.go, g.transform, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		// Unity's serialization: public or [SerializeField], not static/readonly/[NonSerialized], of a type Unity saves
		static FieldInfo[] SerializedFields(Type t)
		{
			FieldInfo[] fields;
			if (!serialized.TryGetValue(t, out fields))
				serialized[t] = fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Saved(f.FieldType, true))
					.ToArray();
			return fields;
		}

		static bool Saved(Type t, bool collection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEvent).IsAssignableFrom(t))
				return true;
			if (t.IsArray) return collection && t.GetArrayRank() == 1 && Saved(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return collection && Saved(t.GetGenericArguments()[0], false);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in SerializedFields(t))
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
			if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Type t = v.GetType();
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (t.IsValueType || v is string) return v;
			UnityEvent e = v as UnityEvent;
			if (e != null)
			{
				UnityEvent n = (UnityEvent)Activator.CreateInstance(t, true);
				n.calls.Clear();
				foreach (Delegate d in e.calls) n.calls.Add(Remap(d, map));
				return n;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in list) n.Add(CopyValue(x, map, depth));
				return n;
			}
			if (depth >= 7) return null;  // Unity's nesting limit
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		// a listener on a component of the cloned hierarchy calls the copy
		static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate one in d.GetInvocationList())
			{
				Object target = one.Target as Object, m;
				result = Delegate.Combine(result, target != null && map.TryGetValue(target, out m) ? Delegate.CreateDelegate(one.GetType(), m, one.Method) : one);
			}
			return result;
		}

		// ---- logs: Debug.Log to Player.log in the persistent data path; errors also to stderr

		internal static void Log(string text)
		{
			try
			{
				Directory.CreateDirectory(PersistentDataPath);
				File.AppendAllText(Path.Combine(PersistentDataPath, "Player.log"), text + "\n");
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
		}

		internal static void Error(string text)
		{
			Errors.Add(text);
			Console.Error.WriteLine(text);
			Log(text);
		}
	}
}
