// Stand-in for the Unity engine's runtime services: Time (simulated), Input (set by the host), Screen, Application,
// PlayerPrefs (a file in the persistent data path), Resources, TextAsset, Debug, the yield instructions, WWW (files only),
// SceneManager, AndroidJavaObject (records its calls), the enums and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	// advanced only by Engine.Frame; inside FixedUpdate, time and deltaTime are the fixed step's
	public sealed class Time
	{
		internal static double now, fixedNow;
		internal static float delta;
		internal static bool inFixed;

		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; }
		public static int frameCount { get; internal set; }

		internal static void Reset() { now = fixedNow = 0; delta = 0f; inFixed = false; frameCount = 0; fixedDeltaTime = 0.02f; }
		static Time() { Reset(); }
	}

	// what the host pressed: Down and Up hold for one frame
	public sealed class Input
	{
		static readonly bool[] down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void Press(int button) { down[button] = true; }
		internal static void Release(int button) { up[button] = true; }
		internal static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			keysUp.Clear();
		}

		// pointer events the host hands to the next frame, as the event system sends them in that frame
		internal static Action events;
		internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; events = null; }
	}

	// the keys the scripts read
	public enum KeyCode { D = 100, F = 102, I = 105, J = 106, L = 108, R = 114, T = 116, U = 117 }

	public sealed class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage { Chinese = 6, English = 10, Portuguese = 28, Russian = 30, ChineseSimplified = 40 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	// the paths and the device are the host's settings (Engine)
	public sealed class Application
	{
		public static string persistentDataPath { get { Directory.CreateDirectory(Engine.PersistentDataPath); return Engine.PersistentDataPath; } }
		public static string dataPath { get { return Engine.ProjectRoot; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.ProjectRoot, "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
		// frames here are Engine.FrameTime apart whatever this asks for
		public static int targetFrameRate { get; set; } = -1;

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Engine.RequestScene(levelName);
			return new AsyncOperation();
		}
	}

	// kept in PlayerPrefs.txt in the persistent data path, written on every change
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null && loadedFrom == Engine.PersistentDataPath) return prefs;
				prefs = new Dictionary<string, object>();
				loadedFrom = Engine.PersistentDataPath;
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[1]), value = Unescape(f[2]);
						prefs[key] = f[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
							: f[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
					}
				return prefs;
			}
		}

		// a null value deletes the key
		static void Set(string key, object value)
		{
			if (value == null) Prefs.Remove(key); else Prefs[key] = value;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in prefs)
				sb.Append(kv.Value is int ? "i" : kv.Value is float ? "f" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t')
					.Append(Escape(kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		internal static void Forget() { prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		// a key of another type answers the default, as in Unity
		public static int GetInt(string key, int defaultValue = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void DeleteKey(string key) { Set(key, null); }
	}

	// GameObjects from the views' prefab builders (built once); TextAssets from <ProjectRoot>/Resources/<path>.bytes;
	// other assets (AudioClip, Sprite, Font, Texture2D, AnimationClip...) are blank placeholders, one per type and path
	public sealed class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		// as typed by Engine.Assets when it is neither a prefab nor a TextAsset
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		static Object Load(string path, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = Engine.Prefab(path);
				if (go != null) return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
				if (type != typeof(Object)) return null;
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string file = Path.Combine(Engine.ProjectRoot, "Resources", path + ".bytes");
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				if (type == typeof(TextAsset) || !Engine.Assets.TryGetValue(path, out type)) return null;
			}
			Object asset;
			string key = type.FullName + ":" + path;
			if (!Engine.placeholders.TryGetValue(key, out asset) || asset == null)
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = Path.GetFileName(path);
				Engine.placeholders[key] = asset;
			}
			return asset;
		}
	}

	public sealed class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
	}

	// Log and LogWarning go to Player.log in the persistent data path; errors and exceptions also to stderr and Engine.Errors
	public sealed class Debug
	{
		public static void Log(object message) { Engine.Log(message + ""); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Error("Error: " + message); }
		// without the reflection frames the engine's call adds
		public static void LogException(Exception exception)
		{
			Engine.Error(string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" InvokeStub_"))));
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	// Engine steps it
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double wake;
		internal int notBefore;
		internal bool endOfFrame, done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	// reads a file:// URL at once (no network here: anything else reads as empty); yielded, a routine done at once
	public class WWW : IEnumerator
	{
		public WWW(string url)
		{
			bytes = new byte[0];
			try { if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
			catch (Exception) { }
		}

		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public object Current { get { return null; } }
		public bool MoveNext() { return false; }
		public void Reset() { }
	}

	// a scene load: it happens at the end of the frame that asked for it (nothing here waits for one)
	public class AsyncOperation { }

	// there is no Android here: each object made and each static call is recorded in Calls, as "new Class(args)" and "Class.Method(args)";
	// there is no Java reference to release either
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Calls.Add("new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void CallStatic(string methodName, params object[] args) { Calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }

		public void Dispose() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	// AddComponent adds the required component first when the object has none
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		// at the end of this frame, as in Unity
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
