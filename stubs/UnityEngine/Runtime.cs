// Stand-in for the Unity engine's runtime services: Time (game time, a fixed 1/60 s a frame), Application
// (persistentDataPath from GAME_DATA_DIR, platform Android, OpenURL printed), Debug (standard error),
// PlayerPrefs (kept in a file under persistentDataPath), Screen, Input (touches the host puts on the
// screen), SystemInfo, Resources (blank placeholder prefabs) and SceneManager (the host's scene table).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public const float frameStep = 1f / 60f;
		static double unscaled;
		static double scaled;
		public static float timeScale { get; set; } = 1f;
		public static float time { get { return (float)scaled; } }
		public static float unscaledTime { get { return (float)unscaled; } }
		public static float realtimeSinceStartup { get { return (float)unscaled; } }
		public static float timeSinceLevelLoad { get { return (float)scaled; } }
		public static float deltaTime { get { return frameStep * timeScale; } }
		public static float unscaledDeltaTime { get { return frameStep; } }
		public static float fixedDeltaTime { get; set; } = frameStep;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; unscaled += frameStep; scaled += frameStep * timeScale; }
		internal static void ResetClock() { unscaled = 0; scaled = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum RuntimePlatform {
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17
	}

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isShowingSplashScreen { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = 30;
		public static string version { get { return "1.9"; } }
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); }
		public static string loadedLevelName { get { return Engine.ActiveScene; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(name, op);
			return op;
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug {
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}
		/// <summary>Forgets the values read so far, so the next read comes from the file (a restart; a new data folder).</summary>
		public static void Reload() { values = null; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) {
			return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() {
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public static class Screen {
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi { get { return 326f; } }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class SystemInfo {
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
		public static string deviceModel { get { return "stand-in"; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>The game ships no art: a resource is a blank placeholder (a prefab yields any component asked of it).</summary>
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type) {
			string key = type.FullName + ":" + path;
			if (loaded.TryGetValue(key, out Object o) && o != null) return o;
			if (type == typeof(GameObject)) {
				GameObject prefab = new GameObject(Path.GetFileName(path)) { isPlaceholder = true };
				prefab.dontDestroyOnLoad = true;
				o = prefab;
			} else {
				o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
			}
			loaded[key] = o;
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get { return position; } }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static readonly List<Touch> touches = new List<Touch>();
		static readonly List<Vector2> pendingTaps = new List<Vector2>();
		static readonly List<Vector2> pendingReleases = new List<Vector2>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Touch[] touchesArray { get { return touches.ToArray(); } }
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Any(t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Any(t => t.phase == TouchPhase.Ended); }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Count > 0; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return false; }

		/// <summary>Puts a finger on the screen at the point for one frame; it lifts the frame after.</summary>
		public static void Tap(float x, float y) { pendingTaps.Add(new Vector2(x, y)); }

		internal static void BeginFrame() {
			touches.Clear();
			int id = 0;
			foreach (Vector2 p in pendingReleases)
				touches.Add(new Touch { fingerId = id++, position = p, phase = TouchPhase.Ended, tapCount = 1, deltaTime = Time.frameStep });
			pendingReleases.Clear();
			foreach (Vector2 p in pendingTaps) {
				touches.Add(new Touch { fingerId = id++, position = p, phase = TouchPhase.Began, tapCount = 1, deltaTime = Time.frameStep });
				pendingReleases.Add(p);
			}
			pendingTaps.Clear();
			if (touches.Count > 0) mousePosition = touches[touches.Count - 1].position;
		}
		internal static void EndFrame() { }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
		public bool isLoaded { get { return true; } }
	}

	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public static class SceneManager {
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestScene(sceneName, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(sceneName, op);
			return op;
		}
		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
	}
}
