// Stand-in for the Unity engine, not the engine itself: the frame loop, time, input, scene loading,
// saved prefs, resources and the log. Engine is the host's side: it registers the scenes by name (the
// engine's build settings), loads one, presses keys and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Timed { public MonoBehaviour owner; public string method; public float at, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Timed> invokes = new List<Timed> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static string pendingScene;
		static int frameCount;

		/// <summary>Seconds of unscaled time that one frame takes.</summary>
		public static float Step = 0.02f;
		public static string SceneName { get; private set; }
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void AddScene (string name, Action build) { scenes [name] = build; }
		internal static bool HasScene (string name) { return scenes.ContainsKey (name); }
		internal static void LoadAtEndOfFrame (string name) { pendingScene = name; }

		/// <summary>Drops the scene's objects with their pending Invokes and coroutines, then builds the named one.</summary>
		public static void Load (string name) {
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			pendingScene = null;
			SceneName = name;
			Console.WriteLine ("-- scene " + name);
			scenes [name] ();
		}

		public static void Press (KeyCode key) { Input.next.Add (key); }

		public static void Run (float seconds) {
			for (float t = 0; t < seconds - Step / 2; t += Step)
				Frame ();
		}

		public static void Frame () {
			frameCount++;
			// A frame advances unscaled time by a fixed Step, 0.02 s unless changed, and scaled
			// time by Step times timeScale, where Unity's frame times follow the real clock.
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Step;
			Input.down = Input.next;
			Input.next = new HashSet<KeyCode> ();

			List<MonoBehaviour> behaviours = objects.ToList ().SelectMany (o => o.components.OfType<MonoBehaviour> ().ToList ()).ToList ();
			foreach (MonoBehaviour b in behaviours) {
				if (Live (b) && !b.started) {
					b.started = true;
					Call (b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in behaviours)
				if (Live (b) && b.started)
					Call (b, "Update", null);
			foreach (GameObject o in objects.ToList ())
				if (o.activeInHierarchy)
					o.components.ToList ().ForEach (c => c.Tick ());

			for (Timed t; (t = invokes.Where (i => i.at <= Time.time).OrderBy (i => i.at).FirstOrDefault ()) != null;) {
				if (t.rate > 0)
					t.at += t.rate;
				else
					invokes.Remove (t);
				Call (t.owner, t.method, null);
			}
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (r.frame != frameCount && Time.time >= r.resumeAt && !Resume (r))
					routines.Remove (r);
			}

			GUI.drawn.Clear ();
			foreach (MonoBehaviour b in behaviours) {
				if (Live (b) && b.started) {
					GUI.owner = b.gameObject;
					Call (b, "OnGUI", null);
				}
			}
			if (pendingScene != null)
				Load (pendingScene);
		}

		static bool Live (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Resume (Routine r) {
			r.frame = frameCount;
			try {
				if (!r.body.MoveNext ())
					return false;
			} catch (Exception e) {
				LogException (e, r.owner, "coroutine");
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Only WaitForSeconds delays the coroutine. Any other yielded value, a nested
			// coroutine too, resumes it next frame, where Unity would wait for that coroutine to
			// end.
			r.resumeAt = wait != null ? Time.time + wait.seconds : 0;
			return true;
		}

		/// <summary>
		/// Calls a script's method by name, private ones too; false when it has none. An exception is
		/// logged and the game goes on, as in the engine.
		/// </summary>
		internal static bool Call (MonoBehaviour b, string method, object value) {
			MethodInfo m = null;
			for (Type t = b.GetType (); m == null && t != null; t = t.BaseType)
				m = t.GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m == null)
				return false;
			try {
				ParameterInfo[] ps = m.GetParameters ();
				object[] args = ps.Length == 0 ? null : new[] { Convert (value, ps [0].ParameterType) };
				IEnumerator routine = m.Invoke (b, args) as IEnumerator;
				if (routine != null)
					b.StartCoroutine (routine);
			} catch (Exception e) {
				LogException (e is TargetInvocationException ? e.InnerException : e, b, method);
			}
			return true;
		}

		static object Convert (object value, Type type) {
			return value == null || type.IsInstanceOfType (value) ? value : System.Convert.ChangeType (value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static void LogException (Exception e, MonoBehaviour b, string method) {
			Debug.LogError (e.GetType ().Name + ": " + e.Message + " (" + b.GetType ().Name + "." + method + " on " + b.name + ")");
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
	}

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> (), next = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed values, unlike Unity's Screen, which reports the real window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application {
		public static void LoadLevel (string name) {
			if (Engine.HasScene (name))
				Engine.LoadAtEndOfFrame (name);
			else
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}
	}

	/// <summary>Kept in a small file in the working folder, so values last between runs.</summary>
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null)
					values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return values;
			}
		}

		public static int GetInt (string key) { int n; return Values.ContainsKey (key) && int.TryParse (Values [key], out n) ? n : 0; }
		public static string GetString (string key) { return Values.ContainsKey (key) ? Values [key] : ""; }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		/// <summary>
		/// Every set rewrites the whole file at once, where Unity keeps prefs in its platform store
		/// and writes them on Save or quit.
		/// </summary>
		public static void SetString (string key, string value) { Values [key] = value; Save (); }
		public static void DeleteAll () { Values.Clear (); Save (); }
		static void Save () { File.WriteAllLines (path, Values.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class Resources {
		/// <summary>The picture under the Resources folder beside the build, else null.</summary>
		public static T Load<T> (string path) where T : Object, new() {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png");
			// Only checks that the picture file exists and returns an empty object named after it;
			// Unity would load the asset itself.
			return File.Exists (file) ? new T { name = Path.GetFileName (path) } : null;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		/// <summary>
		/// The context is ignored; in Unity it picks the object the editor highlights for the
		/// message.
		/// </summary>
		public static void Log (object message, Object context) { Log (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void LogError (object message, Object context) { LogError (message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
