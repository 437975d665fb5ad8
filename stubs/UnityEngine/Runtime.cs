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
		public static float realtimeSinceStartup { get { return (float)now; } }
		public static int frameCount { get; internal set; }

		internal static void Reset() { now = fixedNow = 0; delta = 0f; inFixed = false; frameCount = 0; fixedDeltaTime = 0.02f; }
		static Time() { Reset(); }
	}

	// what the host pressed: Down and Up hold for one frame
	public sealed class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void Press(int button) { held[button] = down[button] = true; }
		internal static void Release(int button) { held[button] = false; up[button] = true; }
		internal static void PressKey(KeyCode key) { keys.Add(key); keysDown.Add(key); }
		internal static void ReleaseKey(KeyCode key) { keys.Remove(key); keysUp.Add(key); }

		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			keysDown.Clear();
			keysUp.Clear();
		}

		// pointer events the host hands to the next frame, as the event system sends them in that frame
		internal static Action events;
		internal static void Reset() { EndFrame(); Array.Clear(held, 0, 3); keys.Clear(); mousePosition = Vector3.zero; events = null; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public sealed class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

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
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(levelName, op);
			return op;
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

		static void Set(string key, object value)
		{
			Prefs[key] = value;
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
				foreach (string ext in new[] { ".bytes", ".txt" })
				{
					string file = Path.Combine(Engine.ProjectRoot, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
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
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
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

	public class YieldInstruction { }

	// Engine steps it; yielded, the caller waits for it to finish
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double wake;
		internal int notBefore;
		internal bool endOfFrame, done;
		internal object waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// yielded, it is polled once a frame until keepWaiting is false
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	// reads file:// URLs and plain paths at once; there is no network here, so any other URL ends with an error
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else if (!url.Contains("://")) bytes = File.ReadAllBytes(url);
				else error = "Cannot connect to destination host";
			}
			catch (Exception e) { error = e.Message; }
			if (bytes == null) bytes = new byte[0];
		}

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public override bool keepWaiting { get { return false; } }
		public void Dispose() { }
	}

	// a scene load: done at the end of the frame that asked for it
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	// there is no Android here: each object made and each static call is recorded in Calls, as "new Class(args)" and "Class.Method(args)"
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
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }

	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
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
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}
}

namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		// at the end of this frame, as in Unity
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }
	}
}
