// Stand-in for the Unity engine: time, application, scenes by index, input, screen, settings, logs and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {
		static float scaledDelta;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		// Inside FixedUpdate it is the fixed step, as in the engine.
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : scaledDelta; } }

		internal static void NextFrame () {
			float frame = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			frameCount++;
			scaledDelta = frame * timeScale;
			time += scaledDelta;
			timeSinceLevelLoad += scaledDelta;
			realtimeSinceStartup += frame;
		}
		internal static void LevelLoaded () { timeSinceLevelLoad = 0; }
		// The real-time clock runs on across resets, as a process's clock does.
		internal static void Reset () { scaledDelta = 0; timeScale = 1; fixedDeltaTime = 0.02f; time = 0; timeSinceLevelLoad = 0; frameCount = 0; }
	}

	public class AsyncOperation : YieldInstruction {
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor { get { return false; } }
		// The browser is a device: the host reads what was opened.
		public static event Action<string> urlOpened;

		public static void LoadLevel (int index) {
			if (!Engine.RequestLoad(index)) Debug.LogError("Level " + index + " is not in the build settings");
		}
		public static void LoadLevel (string name) {
			if (!Engine.RequestLoad(Engine.SceneIndex(name))) Debug.LogError("Level '" + name + "' is not in the build settings");
		}
		/// <summary>
		/// The AsyncOperation returned here has no isDone or progress, both of which Unity's
		/// reports.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (int index) { LoadLevel(index); return new AsyncOperation(); }
		public static void Quit () { Engine.quitRequested = true; }
		public static void OpenURL (string url) {
			Debug.Log("OpenURL " + url);
			if (urlOpened != null) urlOpened(url);
		}
		internal static void Reset () { targetFrameRate = -1; loadedLevel = -1; loadedLevelName = ""; }
	}

	public static class Resources {
		public static Object Load (string path) { return Engine.LoadPrefab(path); }
	}

	public static class Debug {
		// Where log lines go; the host may point it elsewhere.
		public static TextWriter writer = Console.Error;
		public static void Log (object message) { writer.WriteLine(message); }
		public static void LogError (object message) { writer.WriteLine("Error: " + message); }
		/// <summary>
		/// Both DrawRay overloads draw nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class QualitySettings {
		public static int vSyncCount;
		public static int antiAliasing;
	}

	public static class RenderSettings {
		public static bool fog;
	}

	public static class LayerMask {
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only the built-in layer names listed above are found, and any other name gives -1; Unity
		/// also finds user layers named in the project settings.
		/// </summary>
		public static int NameToLayer (string layerName) { return Array.IndexOf(builtIn, layerName); }
	}

	// The display is a device: the host resizes the window; the scripts set and read it.
	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		public static bool lockCursor;
		public static Resolution[] resolutions {
			get {
				// A fixed list here; Unity reports the modes the display actually supports.
				int[,] modes = { { 640, 480 }, { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 800 }, { 1280, 1024 }, { 1366, 768 }, { 1440, 900 }, { 1600, 900 }, { 1680, 1050 }, { 1920, 1080 }, { 1920, 1200 } };
				Resolution[] list = new Resolution[modes.GetLength(0)];
				for (int i = 0; i < list.Length; i++) { list[i].width = modes[i, 0]; list[i].height = modes[i, 1]; list[i].refreshRate = 60; }
				return list;
			}
		}
		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
		internal static void Reset () { width = 1280; height = 720; fullScreen = false; lockCursor = false; }
	}

	// A key-value store kept in a file: read on first use, written by Save.
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string file = "prefs.txt";

		// The store's file; setting it drops what is in memory, so the next use reads that file.
		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(file)) return values;
				foreach (string line in File.ReadAllLines(file)) {
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string text = Uri.UnescapeDataString(p[2]);
					if (p[1] == "i") values[Uri.UnescapeDataString(p[0])] = int.Parse(text, CultureInfo.InvariantCulture);
					else if (p[1] == "f") values[Uri.UnescapeDataString(p[0])] = float.Parse(text, CultureInfo.InvariantCulture);
					else values[Uri.UnescapeDataString(p[0])] = text;
				}
				return values;
			}
		}

		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void SetFloat (string key, float value) { Values[key] = value; }
		public static void SetString (string key, string value) { Values[key] = value; }
		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat (string key) { return GetFloat(key, 0); }
		public static float GetFloat (string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString (string key) { return GetString(key, ""); }
		public static string GetString (string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey (string key) { return Values.ContainsKey(key); }
		public static void DeleteAll () { Values.Clear(); }

		/// <summary>
		/// The file is written only when this is called; Unity also saves PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + type + "\t" + Uri.EscapeDataString(text));
			}
			File.WriteAllLines(file, lines);
		}
	}
}
