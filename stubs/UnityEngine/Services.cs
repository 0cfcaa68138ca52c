// Stand-in for the game engine (UnityEngine): time, input set by the host, application, screen, debug log,
// resources from the host's prefab table, PlayerPrefs kept in one file, quality settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
		/// <summary>
		/// Unlike Unity, which smooths over recent frames, this stub returns the plain scaled delta
		/// of the last frame.
		/// </summary>
		public static float smoothDeltaTime => frameDelta;
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = Engine.FixedStep;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; private set; }
		public static float timeSinceLevelLoad => time - timeSinceLevelLoadStart;
		internal static float timeSinceLevelLoadStart, frameDelta;
		internal static bool inFixed;
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			realtimeSinceStartup += dt;
			unscaledDeltaTime = dt;
			frameDelta = dt * timeScale;
			time += frameDelta;
		}
		internal static void Reset() { time = realtimeSinceStartup = frameDelta = timeSinceLevelLoadStart = 0; timeScale = 1; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	/// <summary>Input as the host sets it: one finger (also the mouse's left button) and keys.</summary>
	public static class Input
	{
		static bool pressed, wasPressed, endPending;
		static Vector2 point, lastPoint;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysPending = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];

		/// <summary>The host puts a finger down at screen point p (or moves it there).</summary>
		public static void Press(Vector2 p) { point = p; pressed = true; }
		/// <summary>The host lifts the finger.</summary>
		public static void Release() { pressed = false; }
		/// <summary>The host presses a key for one frame.</summary>
		public static void PressKey(KeyCode k) => keysPending.Add(k);

		internal static void BeginFrame()
		{
			keysDown.Clear(); keysHeld.Clear();
			foreach (KeyCode k in keysPending) { keysDown.Add(k); keysHeld.Add(k); }
			keysPending.Clear();
			mouseDown = pressed && !wasPressed;
			mouseUp = !pressed && wasPressed;
			if (pressed)
			{
				TouchPhase ph = !wasPressed ? TouchPhase.Began : point != lastPoint ? TouchPhase.Moved : TouchPhase.Stationary;
				current = new[] { new Touch { position = point, deltaPosition = wasPressed ? point - lastPoint : Vector2.zero, phase = ph, tapCount = 1, deltaTime = Time.unscaledDeltaTime } };
			}
			else if (wasPressed) current = new[] { new Touch { position = point, phase = TouchPhase.Ended, tapCount = 1 } };
			else current = new Touch[0];
			mousePosition = point;
		}
		internal static void EndFrame() { wasPressed = pressed; lastPoint = point; }
		internal static void Reset() { pressed = wasPressed = false; current = new Touch[0]; keysPending.Clear(); keysDown.Clear(); keysHeld.Clear(); }

		static bool mouseDown, mouseUp;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => current.Length;
		public static Touch[] touches => current.ToArray();
		public static Touch GetTouch(int i) => current[i];
		public static bool multiTouchEnabled { get; set; }
		/// <summary>
		/// Only button 0 can read true in this stub; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && pressed;
		public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;
		public static bool GetKey(KeyCode k) => keysHeld.Contains(k);
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
		/// <summary>
		/// Always false in this stub, where Unity is true in the frame a key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode k) => false;
		/// <summary>
		/// Fixed at zero in this stub; Unity reads the device accelerometer.
		/// </summary>
		public static Vector3 acceleration => Vector3.zero;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		/// <summary>
		/// Fixed to Android in this stub, whatever the host runs on; Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static string persistentDataPath => PlayerPrefs.Folder;
		public static void LoadLevel(int i) => Engine.RequestLoad(null, i, false, null);
		public static void LoadLevel(string n) => Engine.RequestLoad(n, 0, false, null);
		public static void LoadLevelAdditive(string n) => Engine.RequestLoad(n, 0, true, null);
		public static void LoadLevelAdditive(int i) => Engine.RequestLoad(null, i, true, null);
		public static AsyncOperation LoadLevelAdditiveAsync(string n) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(n, 0, true, op); return op; }
		public static AsyncOperation LoadLevelAsync(string n) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(n, 0, false, op); return op; }
		public static AsyncOperation LoadLevelAsync(int i) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(null, i, false, op); return op; }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
		/// <summary>
		/// Only logs the link in this stub; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		/// <summary>
		/// A fixed 160 in this stub; Unity reports the display's DPI.
		/// </summary>
		public static float dpi => 160;
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object o) => Engine.LogHandler?.Invoke(o?.ToString() ?? "Null");
		public static void Log(object o, Object ctx) => Log(o);
		public static void LogWarning(object o) => Log("Warning: " + o);
		public static void LogWarning(object o, Object ctx) => LogWarning(o);
		public static void LogError(object o) => Log("Error: " + o);
		public static void LogError(object o, Object ctx) => LogError(o);
		public static void LogException(Exception e) => Log("Exception: " + e);
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.LoadPrefab(path);
		public static Object Load(string path, Type t)
		{
			Object o = Engine.LoadPrefab(path);
			if (o is GameObject g && typeof(Component).IsAssignableFrom(t)) return g.GetComponent(t);
			return t.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		/// <summary>
		/// Returns an operation that is already done and unloads nothing in this stub.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	/// <summary>Saved values, kept in one file ("prefs.txt") in the folder that PREFS_DIR names (else the current folder).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string folder;
		public static string Folder
		{
			get => folder ??= Environment.GetEnvironmentVariable("PREFS_DIR") ?? Directory.GetCurrentDirectory();
			set { folder = value; values = null; }
		}
		static string FilePath => Path.Combine(Folder, "prefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
					values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
				return values;
			}
		}

		public static int GetInt(string k) => GetInt(k, 0);
		public static int GetInt(string k, int d) => Values.TryGetValue(k, out object v) && v is int i ? i : d;
		public static float GetFloat(string k) => GetFloat(k, 0);
		public static float GetFloat(string k, float d) => Values.TryGetValue(k, out object v) && v is float f ? f : d;
		public static string GetString(string k) => GetString(k, "");
		public static string GetString(string k, string d) => Values.TryGetValue(k, out object v) && v is string s ? s : d;
		public static void SetInt(string k, int v) => Values[k] = v;
		public static void SetFloat(string k, float v) => Values[k] = v;
		public static void SetString(string k, string v) => Values[k] = v ?? "";
		public static bool HasKey(string k) => Values.ContainsKey(k);
		public static void DeleteKey(string k) => Values.Remove(k);
		public static void DeleteAll() => Values.Clear();
		public static void Save()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(FilePath, Values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
		/// <summary>
		/// Fixed at 2 in this stub; Unity returns the current quality level.
		/// </summary>
		public static int GetQualityLevel() => 2;
		/// <summary>
		/// Ignores the level in this stub; Unity switches to it.
		/// </summary>
		public static void SetQualityLevel(int l) { }
	}
}
