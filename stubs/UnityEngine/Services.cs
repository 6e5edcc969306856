// Stand-in for the engine's (UnityEngine) services: Input, Debug, Application, Screen, Cursor,
// QualitySettings, PlayerPrefs, SceneManager, Resources, JsonUtility and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public enum KeyCode
	{
		/// <summary>
		/// Values are the members' positions (None 0, Backspace 1), not Unity's (Backspace 8, A
		/// 97), so key codes stored as numbers or cast from them do not carry over.
		/// </summary>
		None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl, LeftAlt,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static bool[] mouseButtons = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetMouseButtonDown(int button) => mouseDown[button];
		public static bool GetMouseButtonUp(int button) => mouseUp[button];
		public static bool GetMouseButton(int button) => mouseButtons[button];

		internal static void Press(KeyCode key) { down.Add(key); held.Add(key); }
		/// <summary>
		/// Keys come only from Press, not from a device: with Press called before a frame's updates
		/// and this after them, a key pressed in frame N is down and held in N, held in N+1, and up
		/// in N+2, when it no longer counts as held.
		/// </summary>
		internal static void EndFrame()
		{
			up.Clear();
			foreach (var k in held) if (!down.Contains(k)) up.Add(k);
			foreach (var k in up) held.Remove(k);
			down.Clear();
			for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
		}
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); mouseButtons = new bool[3]; mouseDown = new bool[3]; mouseUp = new bool[3]; mousePosition = Vector3.zero; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static Action<LogType, string> logged;
		static void Write(LogType type, string text)
		{
			Console.Out.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			logged?.Invoke(type, text);
		}
		public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString());
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Write(LogType.Error, message?.ToString());
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e) => Write(LogType.Exception, e?.ToString());
		public static void LogException(Exception e, Object context) => LogException(e);
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsEditor, OSXEditor, LinuxEditor, IPhonePlayer, Android }
	public enum SystemLanguage { English, French, German, Spanish, Portuguese, Italian, Unknown }

	public static class Application
	{
		/// <summary>The setting PERSISTENT_DATA_PATH names the folder; the default is ~/.local/share/game.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static bool isEditor => false;
		/// <summary>False: a desktop build. The host may set it to stand in for a phone build.</summary>
		public static bool isMobilePlatform;
		public static bool isPlaying => true;
		/// <summary>WindowsPlayer: the desktop build. The host may set another platform.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string version = "1.0";
		public static bool quitRequested;
		public static string lastOpenedURL;
		/// <summary>
		/// Only sets quitRequested and logs; unlike Unity, the process does not end.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("[engine] Application.Quit"); }
		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("[engine] OpenURL " + url); }
	}

	[Serializable]
	public struct Resolution
	{
		public int width, height;
		public int refreshRate;
		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}
	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen = true;
		public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
		public static int sleepTimeout;
		public static Rect safeArea => new Rect(0, 0, width, height);
		/// <summary>
		/// A fixed list of three sizes, where Unity lists the modes the display supports.
		/// </summary>
		public static Resolution[] resolutions => new[]
		{
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		/// <summary>
		/// The refresh rate is dropped.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) => SetResolution(w, h, full);
		public static void SetResolution(int w, int h, FullScreenMode mode) { width = w; height = h; fullScreenMode = mode; fullScreen = mode != FullScreenMode.Windowed; }
	}

	public enum CursorMode { Auto, ForceSoftware }
	public static class Cursor
	{
		public static Texture2D current;
		public static bool visible = true;
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { current = texture; }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Fixed names and a starting level of 5, where Unity reads both from the project's quality
		/// settings.
		/// </summary>
		public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static int level = 5;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = Mathf.Clamp(index, 0, names.Length - 1);
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => SetQualityLevel(index);
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Assets that the main code ships under its Resources folder: ScriptableObject data as JSON,
	/// text as .txt/.csv/.json. The setting RESOURCES_PATH names another folder.</summary>
	public static class Resources
	{
		public static string folder
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("RESOURCES_PATH");
				return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "Resources") : p;
			}
		}
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(folder, path));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : LoadFile(file, type);
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(folder, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f).Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
		}
		static Object LoadFile(string file, Type type)
		{
			string text = File.ReadAllText(file);
			if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) && file.EndsWith(".json"))
			{
				var so = ScriptableObject.CreateInstance(type);
				JsonUtility.FromJsonOverwrite(text, so);
				so.name = Path.GetFileNameWithoutExtension(file);
				return so;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(text) { name = Path.GetFileNameWithoutExtension(file) };
			// A GameObject asked for is made with its public constructor, giving an empty object
			// named after the file, where Unity gives the stored prefab.
			if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Component).IsAssignableFrom(type))
			{
				var o = (Object)Activator.CreateInstance(type);
				o.name = Path.GetFileNameWithoutExtension(file);
				return o;
			}
			return null;
		}
	}

	/// <summary>The engine's JSON: public and [SerializeField] fields of [Serializable] types, inherited
	/// ones included (from [Serializable] bases), base fields first, in declaration order; a field of a
	/// class type is written only when that class is [Serializable]; object references are not written.
	/// Handed on to Newtonsoft.Json.</summary>
	public static class JsonUtility
	{
		class FieldsResolver : DefaultContractResolver
		{
			/// <summary>
			/// Dictionary fields pass this filter and are written by Newtonsoft, while Unity's
			/// JsonUtility skips them.
			/// </summary>
			protected override List<MemberInfo> GetSerializableMembers(Type type)
			{
				var list = new List<MemberInfo>();
				for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(MonoBehaviour); t = t.BaseType)
					list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f =>
						Engine.IsSerialized(f) && !typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
						&& (t == type || t.IsSerializable || typeof(Object).IsAssignableFrom(t)) && (!f.FieldType.IsClass || f.FieldType.IsSerializable)));
				return list;
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				var p = base.CreateProperty(member, ms);
				p.Readable = p.Writable = true;
				return p;
			}
			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				var c = base.CreateObjectContract(objectType);
				if (objectType.IsClass && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
					c.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
				return c;
			}
		}
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldsResolver(),
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
		public static void FromJsonOverwrite(string json, object target) => JsonConvert.PopulateObject(json, target, settings);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class ColorUsageAttribute : Attribute { public ColorUsageAttribute(bool showAlpha) { } public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class ContextMenuItemAttribute : Attribute { public ContextMenuItemAttribute(string name, string function) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; }
		public Scene(string name) { this.name = name; }
	}
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		internal static Scene active = new Scene("");
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string name) { Engine.RequestScene(name, null); }
		/// <summary>
		/// The mode is dropped, so an additive load is requested the same way as a single one.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) => LoadScene(name);
		public static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.RequestScene(name, op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) => LoadSceneAsync(name);
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : 0.9f;
	}
}
