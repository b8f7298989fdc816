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
		/// <summary>
		/// Each frame counts as exactly 1/60 s times timeScale in this stub, whereas Unity measures
		/// the real time the last frame took.
		/// </summary>
		public static float deltaTime { get { return frameStep * timeScale; } }
		public static float unscaledDeltaTime { get { return frameStep; } }
		public static float fixedDeltaTime { get; set; } = frameStep;
		internal static void Advance() { unscaled += frameStep; scaled += frameStep * timeScale; }
		internal static void ResetClock() { unscaled = 0; scaled = 0; timeScale = 1f; }
	}

	public enum RuntimePlatform {
		OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, IPhonePlayer = 8, Android = 11, WebGLPlayer = 17
	}

	public static class Application {
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isShowingSplashScreen { get { return false; } }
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
		/// <summary>
		/// Prints the link, where Unity opens it with the device's handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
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
		/// <summary>
		/// Each Set writes the whole file at once, whereas Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void Save() {
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public static class Screen {
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class SystemInfo {
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
		public static string deviceModel { get { return "stand-in"; } }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>The game ships no art: a resource is a blank placeholder (a prefab yields any component asked of it).</summary>
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		/// <summary>
		/// A path with no asset still yields a new blank object, cached per type and path; Unity's
		/// Resources.Load returns null there.
		/// </summary>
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
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static readonly List<Touch> touches = new List<Touch>();
		static readonly List<Vector2> pendingTaps = new List<Vector2>();
		static readonly List<Vector2> pendingReleases = new List<Vector2>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Always false in this stub, where Unity reports whether the key went down this frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return false; }

		/// <summary>Puts a finger on the screen at the point for one frame; it lifts the frame after.</summary>
		public static void Tap(float x, float y) { pendingTaps.Add(new Vector2(x, y)); }

		internal static void BeginFrame() {
			touches.Clear();
			int id = 0;
			foreach (Vector2 p in pendingReleases)
				touches.Add(new Touch { fingerId = id++, position = p, phase = TouchPhase.Ended });
			pendingReleases.Clear();
			foreach (Vector2 p in pendingTaps) {
				touches.Add(new Touch { fingerId = id++, position = p, phase = TouchPhase.Began });
				pendingReleases.Add(p);
			}
			pendingTaps.Clear();
		}
		internal static void EndFrame() { }
	}

	public enum KeyCode { Escape = 27 }
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
