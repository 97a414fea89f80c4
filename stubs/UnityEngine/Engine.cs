// Stand-in for the engine's player loop, scenes, time, input, saved settings and logging.
// The start drives it: it registers scenes and resources, sets input and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("host")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]
namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static int loading;
		static List<(MonoBehaviour owner, IEnumerator routine, double until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		static Collider hovered;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// A fresh start: clears the scene, time, input and saved settings, then loads the scene
		// (by name; null is build index 0).
		public static void Boot(string scene) {
			doomed.Clear();
			hovered = null;
			PlayerPrefs.values.Clear();
			Time.Reset();
			Input.Reset();
			Physics.touching.Clear();
			Application.hasQuit = false;
			Random.seed = 0;
			Screen.SetResolution(1024, 768, false);
			if (scene == null) Application.LoadLevel(0);
			else Application.LoadLevel(scene);
			Application.LoadPending();
		}

		// Calls a message on a script, private or public; an exception is logged and play goes on.
		internal static bool Send(MonoBehaviour m, string name, object value = null) {
			if (!methods.TryGetValue((m.GetType(), name), out MethodInfo method))
				methods[(m.GetType(), name)] = method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			try {
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + m.GetType().Name + "." + name + ")");
			}
			return true;
		}

		internal static bool Broadcast(GameObject g, string name, object value = null) {
			bool found = false;
			foreach (MonoBehaviour m in g.parts.OfType<MonoBehaviour>().ToList()) found |= Send(m, name, value);
			return found;
		}

		internal static void Wake(MonoBehaviour m) {
			if (!m.awoken) {
				m.awoken = true;
				Send(m, "Awake");
			}
			Send(m, "OnEnable");
		}

		// The parts of one kind on the active scene objects, in scene order.
		internal static List<T> Parts<T>() {
			return objects.Where(g => g.live).SelectMany(g => g.parts.OfType<T>()).ToList();
		}

		static List<MonoBehaviour> Scripts() {
			return Parts<MonoBehaviour>().Where(m => m.awoken).ToList();
		}

		static void Each(List<MonoBehaviour> scripts, string name) {
			foreach (MonoBehaviour m in scripts) if (m.gameObject.live) Send(m, name);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { Resume((owner, routine, 0, 0)); }

		static void Resume((MonoBehaviour owner, IEnumerator routine, double until, int frame) r) {
			if (!r.routine.MoveNext()) return;
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			routines.Add((r.owner, r.routine, Time.now + (wait == null ? 0 : wait.seconds), Time.frameCount));
		}

		// One frame of 0.02 s, in the engine's order.
		public static void Frame() {
			foreach (MonoBehaviour m in Scripts().Where(s => !s.started)) {
				if (!m.gameObject.live) continue;
				m.started = true;
				Send(m, "Start");
			}
			List<MonoBehaviour> scripts = Scripts().Where(s => s.started).ToList();
			if (Time.timeScale > 0) {
				Time.fixedStep = true;
				// FixedUpdate runs exactly once per frame in this stub, unlike Unity, which runs
				// it as many times as fixed steps fit in the elapsed time.
				Each(scripts, "FixedUpdate");
				Physics.Step();
				Time.fixedStep = false;
			}
			Mouse();
			Each(scripts, "Update");
			var due = routines.Where(r => r.frame < Time.frameCount && Time.now + 1e-9 >= r.until).ToList();
			routines.RemoveAll(r => due.Contains(r) || !r.owner.gameObject.live);
			foreach (var r in due) if (r.owner.gameObject.live) Resume(r);
			Each(scripts, "LateUpdate");
			GUI.drawn.Clear();
			// OnGUI is called once per frame here, unlike Unity, which calls it once for each GUI
			// event, including layout and repaint.
			Each(scripts, "OnGUI");
			foreach (Object o in doomed) {
				o.destroyed = true;
				if (o is GameObject g) {
					objects.Remove(g);
					foreach (Component c in g.parts) c.destroyed = true;
				}
			}
			doomed.Clear();
			Application.LoadPending();
			foreach (AudioSource a in Parts<AudioSource>()) if (a.isPlaying) a.time += 0.02f;
			Input.EndFrame();
			Time.Advance();
		}

		// The collider under the mouse gets OnMouseEnter when the mouse comes over it and
		// OnMouseOver every frame it stays.
		static void Mouse() {
			Camera cam = Camera.main;
			if (!cam) return;
			Vector3 from = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cam.nearClipPlane));
			Vector3 to = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cam.farClipPlane));
			Collider hit = null;
			float nearest = float.MaxValue;
			foreach (Collider c in Physics.Colliders()) {
				float t = c.Hit(from, to - from);
				if (t < nearest) {
					nearest = t;
					hit = c;
				}
			}
			// This stub sends only OnMouseEnter and OnMouseOver. Unity also sends OnMouseExit,
			// OnMouseDown and OnMouseUp.
			if (hit != hovered && hit) Broadcast(hit.gameObject, "OnMouseEnter");
			hovered = hit;
			if (hit) Broadcast(hit.gameObject, "OnMouseOver");
		}

		internal static void Build(Action scene) {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			routines.Clear();
			loading++;
			scene();
			loading--;
			foreach (MonoBehaviour m in Parts<MonoBehaviour>()) Wake(m);
		}
	}

	public static class Application {
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int pending = -1;
		public static bool hasQuit;
		public static string loadedLevelName { get; private set; }
		public static int loadedLevel { get; private set; }

		// Scenes are registered in build order.
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		public static void LoadLevel(string name) {
			int index = scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}
		public static void LoadLevel(int index) {
			if (index < 0 || index >= scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}

		internal static void LoadPending() {
			if (pending < 0) return;
			loadedLevel = pending;
			loadedLevelName = scenes[pending].name;
			pending = -1;
			Debug.Log("Loaded level " + loadedLevelName);
			Engine.Build(scenes[loadedLevel].build);
		}

		public static void Quit() {
			hasQuit = true;
			Debug.Log("Quit");
		}

		// No browser here: the link is printed.
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Time {
		internal static double now, real;
		internal static int frameCount;
		internal static bool fixedStep;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Update always sees 0.02 s scaled by timeScale in this stub, unlike Unity, which measures
		/// each real frame.
		/// </summary>
		public static float deltaTime { get { return fixedStep ? 0.02f : 0.02f * timeScale; } }
		/// <summary>
		/// Advances by 0.02 s per frame, unlike Unity, which reads the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)real; } }

		internal static void Advance() {
			now += 0.02 * timeScale;
			real += 0.02;
			frameCount++;
		}
		internal static void Reset() {
			now = real = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode { Backspace, Return, Escape, A, D, Q, R, S, W, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl, LeftAlt, Mouse0, Mouse1 }

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
		static Vector2? finger;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return finger == null ? 0 : 1; } }
		public static Touch GetTouch(int index) { return new Touch { position = finger.Value }; }

		// Set by the start: a key or mouse button held, the mouse point, one finger (which also
		// acts as the left mouse button at its point).
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetMouse(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void SetTouch(Vector2? at) {
			finger = at;
			if (at != null) SetMouse(at.Value.x, at.Value.y);
		}

		static bool Held(KeyCode key) { return held.Contains(key) || key == KeyCode.Mouse0 && finger != null; }
		static KeyCode Named(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }
		internal static bool Down(KeyCode key) { return Held(key) && !last.Contains(key); }

		public static bool GetKey(KeyCode key) { return Held(key); }
		public static bool GetKey(string name) { return Held(Named(name)); }
		public static bool GetKeyDown(string name) { return Down(Named(name)); }
		public static bool GetMouseButton(int button) { return Held(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return Down(KeyCode.Mouse0 + button); }

		static KeyCode[] Button(string name) {
			// Every name other than "Fire1" gets the Fire2 keys in this stub, whereas Unity throws
			// for a button that is not set up.
			return name == "Fire1" ? new[] { KeyCode.Mouse0, KeyCode.LeftControl } : new[] { KeyCode.Mouse1, KeyCode.LeftAlt };
		}
		public static bool GetButton(string name) { return Button(name).Any(Held); }
		public static bool GetButtonDown(string name) { return Button(name).Any(Down); }
		public static bool GetButtonUp(string name) { return Button(name).Any(k => !Held(k) && last.Contains(k)); }

		/// <summary>
		/// Returns -1, 0 or 1 at once in this stub, unlike Unity, which eases the value. Every name
		/// other than "Horizontal" reads the vertical keys, whereas Unity throws for an unknown
		/// axis.
		/// </summary>
		public static float GetAxis(string name) {
			bool horizontal = name == "Horizontal";
			return (Held(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) || Held(horizontal ? KeyCode.D : KeyCode.W) ? 1 : 0)
				- (Held(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) || Held(horizontal ? KeyCode.A : KeyCode.S) ? 1 : 0);
		}

		internal static void EndFrame() { last = new HashSet<KeyCode>(Enum.GetValues<KeyCode>().Where(Held)); }
		internal static void Reset() {
			held.Clear();
			last.Clear();
			finger = null;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		/// <summary>
		/// The fullscreen argument is ignored here, unlike Unity, which applies it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory and Boot clears them, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	// Assets registered by the start; they are outside the scene.
	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Add(string name, Object asset) {
			asset.name = name;
			if (asset is GameObject g) {
				g.inScene = false;
				Engine.objects.Remove(g);
			}
			assets[name] = asset;
		}
		public static Object Load(string name) { return assets.TryGetValue(name, out Object a) ? a : null; }
		public static Object Load(string name, Type type) { Object a = Load(name); return type.IsInstanceOfType(a) ? a : null; }
		public static T Load<T>(string name) where T : Object { return Load(name) as T; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// What was drawn this frame is kept for the start to show.
	public static class GUI {
		public static readonly List<string> drawn = new List<string>();
		public static void Box(Rect position, string text) { drawn.Add("Box: " + text); }
		public static bool Button(Rect position, string text) {
			drawn.Add(FormattableString.Invariant($"Button: {text} at {(int)(position.x + position.width / 2)} {(int)(Screen.height - position.y - position.height / 2)}"));
			// Returns true on the frame the mouse is pressed, unlike Unity, where GUI.Button
			// reports the click on release.
			return Input.Down(KeyCode.Mouse0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
}
