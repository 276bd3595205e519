// Stand-in for the Unity engine's player loop and its static services (version 4 API), not Unity's
// code: Engine is the host's handle (reset, register a scene, load, step a frame); Time, Input,
// Screen, SystemInfo, Application, Debug and PlayerPrefs are what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		static bool loading;
		static double clock;

		// Host: a clean engine, as at the program's start.
		public static void Reset() {
			objects.Clear(); coroutines.Clear(); doomed.Clear(); scenes.Clear();
			pendingLevel = null; loading = false; clock = 0;
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1; Time.deltaTime = frameTime;
			Input.Reset(); LeanTween.Reset(); Physics.Reset(); Social.requests.Clear();
			Random.seed = 0;
			Screen.width = 1280; Screen.height = 720;
			SystemInfo.deviceType = DeviceType.Desktop;
			Application.systemLanguage = Application.Language();
			Application.loadedLevelName = "";
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
		}

		// Host: the builder that makes a scene's objects, run when that scene is loaded.
		public static void Register(string scene, Action build) { scenes[scene] = build; }

		// Host: an object that the scene does not run and Find does not see, until Instantiate copies it.
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		internal static IEnumerable<GameObject> Live() {
			foreach (var go in objects.ToArray()) if (!go.destroyed && !go.IsPrefab) yield return go;
		}

		// Host: loads a scene now; LoadLevel asks for it at the end of the frame.
		public static void Load(string scene) {
			Action build;
			if (!scenes.TryGetValue(scene, out build)) { Debug.LogError("Level '" + scene + "' is not registered"); return; }
			foreach (var go in objects.ToArray()) if (go.transform.parentRaw == null && !go.keep) Kill(go);
			Application.loadedLevelName = scene;
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (var go in objects.ToArray()) foreach (var c in go.components.ToArray()) Awake(c);
		}

		// Host: one frame of the player loop.
		public static void Step() {
			Time.frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.unscaledDeltaTime = frameTime;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			var live = Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
			foreach (var b in live) if (!b.started && Runs(b)) {
				b.started = true;
				var routine = Call(b, "Start") as IEnumerator;
				if (routine != null) Run(b, null, routine);
			}
			foreach (var b in live) if (b.started && Runs(b)) Call(b, "Update");
			// A coroutine resumes here whatever its owner's active state, while Unity stops an
			// object's coroutines when the object is deactivated.
			foreach (var c in coroutines.ToArray()) if (!c.done && Time.frameCount >= c.frame && clock >= c.at - 1e-4) Advance(c);
			coroutines.RemoveAll(c => c.done);
			LeanTween.Update();
			foreach (var b in live) if (b.started && Runs(b)) Call(b, "LateUpdate");
			// Unity steps physics and sends its trigger messages in the fixed step before Update.
			// Here physics runs once per frame after LateUpdate, and the loop calls no
			// FixedUpdate.
			Physics.Step();
			// Unity calls OnAnimatorIK for each layer that has IK pass on; here every Animator
			// gets it every frame, always for layer 0.
			foreach (var a in Object.FindObjectsOfType<Animator>()) Send(a.gameObject, "OnAnimatorIK", false, 0);
			foreach (var cam in Object.FindObjectsOfType<Camera>())
				if (cam.enabled) Send(cam.gameObject, "OnRenderImage", false, new RenderTexture { name = "source" }, new RenderTexture { name = "destination" });
			foreach (var d in doomed.ToArray()) if (clock >= d.Value - 1e-4) { doomed.Remove(d); Kill(d.Key); }
			Input.EndFrame();
			if (pendingLevel != null) { var scene = pendingLevel; pendingLevel = null; Load(scene); }
		}

		// Host: frames of frameTime for that many seconds.
		public static void Run(float seconds) {
			for (int i = Mathf.RoundToInt(seconds / frameTime); i > 0; i--) Step();
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy; }

		internal static void Awake(Component c) {
			if (loading || c.awoken || c.destroyed || c.gameObject.IsPrefab || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			Call(c as MonoBehaviour, "Awake");
		}

		internal static void AwakeTree(GameObject go) {
			foreach (var c in go.components.ToArray()) Awake(c);
			foreach (var t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		internal static void Destroy(GameObject go, float delay) { doomed.Add(new KeyValuePair<GameObject, double>(go, clock + delay)); }

		static void Kill(GameObject go) {
			if (go.destroyed) return;
			foreach (var c in go.components) if (c.awoken) Call(c as MonoBehaviour, "OnDestroy");
			StopCoroutines(go);
			foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
			foreach (var c in go.components) c.destroyed = true;
			go.destroyed = true;
			go.transform.SetParentRaw(null);
			objects.Remove(go);
		}

		internal static MethodInfo Method(Type type, string name) {
			MethodInfo m;
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[key] = m;
		}

		// Calls a message on a script whatever its visibility; an exception is logged, as the engine does.
		internal static object Call(MonoBehaviour b, string name, params object[] args) {
			var m = b == null ? null : Method(b.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); return null; }
		}

		internal static void Send(GameObject go, string name, bool requireReceiver, params object[] args) {
			bool received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
				if (Method(b.GetType(), name) != null) { received = true; Call(b, name, args); }
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine Run(MonoBehaviour owner, string name, IEnumerator routine) {
			var c = new Coroutine { owner = owner, name = name, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { c.done = true; return; }
			// Any yield other than WaitForSeconds, a nested IEnumerator included, waits just one
			// frame here, where Unity waits for a nested routine to finish.
			var wait = c.routine.Current as WaitForSeconds;
			c.frame = Time.frameCount + 1;
			c.at = wait == null ? 0 : clock + wait.seconds;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (var c in coroutines) if (ReferenceEquals(c.owner, owner) && (name == null || c.name == name)) c.done = true;
		}

		internal static void StopCoroutines(GameObject go) {
			foreach (var c in coroutines) if (c.owner.transform.IsChildOf(go.transform)) c.done = true;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal int frame;
		internal double at;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime = 0.02f, unscaledDeltaTime = 0.02f, time, timeScale = 1;
		public static int frameCount;
	}

	public struct Touch {
		public Vector2 position;
		public Touch(Vector2 position) { this.position = position; }
	}

	// Keys, mouse, axes and touches are set by the host between frames.
	public static class Input {
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static bool[] buttons = new bool[3], lastButtons = new bool[3];
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame() { lastKeys = new HashSet<KeyCode>(keys); Array.Copy(buttons, lastButtons, 3); }
		internal static void Reset() {
			keys.Clear(); lastKeys.Clear(); axes.Clear(); touches.Clear();
			buttons = new bool[3]; lastButtons = new bool[3]; mousePosition = Vector3.zero;
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo {
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static SystemLanguage systemLanguage = Language();

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Unity loads over several frames and reports progress on the operation; here the load is
		/// queued like LoadLevel, and the returned operation holds nothing.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }

		// The environment's language, as LANG=ko_KR gives Korean.
		internal static SystemLanguage Language() {
			// Unity asks the operating system. Here an unset or short LANG, padded by the two
			// spaces, gives Unknown.
			string lang = (Environment.GetEnvironmentVariable("LANG") ?? "") + "  ";
			switch (lang.Substring(0, 2)) {
				case "ko": return SystemLanguage.Korean;
				case "en": return SystemLanguage.English;
				case "ja": return SystemLanguage.Japanese;
				case "es": return SystemLanguage.Spanish;
				case "ru": return SystemLanguage.Russian;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "zh": return SystemLanguage.Chinese;
				default: return SystemLanguage.Unknown;
			}
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// The context is dropped, where Unity uses it to point at the object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>
		/// Prints the ray instead of drawing it, ignoring color and duration.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { Console.Error.WriteLine("DrawRay " + start + " " + dir); }
	}

	// Kept in a file, so a restart keeps them; the host or a test may point path elsewhere.
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		public static string path { get { return file; } set { file = value; prefs = null; } }

		static Dictionary<string, string> Prefs() {
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (var line in File.ReadAllLines(file)) {
					int i = line.IndexOf('=');
					if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
			return prefs;
		}

		static void Set(string key, string value) {
			Prefs()[key] = value;
			// Each Set rewrites the whole file at once, where Unity writes to disk on Save or on
			// quit; Save here does nothing.
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { string v; return Prefs().TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { string v; return Prefs().TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Prefs().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void Save() { }
	}
}
