// Stand-in for the Unity engine, not the engine itself: the built-in components that the game's
// scripts use, the immediate GUI, UI images and texts, and small engine types.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { bool v; return bools.TryGetValue (name, out v) && v; }
		public IEnumerable<KeyValuePair<string, bool>> Bools { get { return bools; } }
	}

	public class Animation : Behaviour {
		/// <summary>The clip last played, or null.</summary>
		public string playing;
		public void Play (string clipName) { playing = clipName; }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
	}

	public class Camera : Behaviour { }

	public class AudioClip : Object {
		public float length = 1;
	}

	/// <summary>Plays on unscaled time: a clip that does not loop ends after its length.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startedAt;

		public void Play () { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop () { playing = false; }
		public bool isPlaying { get { return playing && clip && (loop || Time.realtimeSinceStartup - startedAt < clip.length); } }
	}

	public class Sprite : Object { }

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	/// <summary>Moves its object straight toward the destination at its speed, on scaled time.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool pathPending { get; private set; }
		public float remainingDistance { get; private set; }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		Vector3? destination;

		public bool SetDestination (Vector3 target) {
			destination = target;
			pathPending = true;
			remainingDistance = Mathf.Infinity;
			return true;
		}

		internal override void Tick () {
			if (destination == null || !enabled)
				return;
			pathPending = false;
			Vector3 way = destination.Value - transform.position;
			float left = way.magnitude - stoppingDistance, step = speed * Time.deltaTime;
			if (step >= left) {
				transform.position = transform.position + way.normalized * Math.Max (left, 0);
				remainingDistance = stoppingDistance;
				destination = null;
			} else {
				transform.position = transform.position + way.normalized * step;
				remainingDistance = left + stoppingDistance;
			}
		}
	}

	/// <summary>Keeps what the scripts' OnGUI drew in the last frame, for the host to show.</summary>
	public static class GUI {
		internal static GameObject owner;
		internal static readonly List<KeyValuePair<GameObject, string>> drawn = new List<KeyValuePair<GameObject, string>> ();

		public static void Box (Rect position, string text) { drawn.Add (new KeyValuePair<GameObject, string> (owner, "box " + text)); }
		public static void Label (Rect position, string text) { drawn.Add (new KeyValuePair<GameObject, string> (owner, "label " + text)); }
		public static IEnumerable<string> DrawnBy (GameObject o) { return drawn.Where (d => d.Key == o).Select (d => d.Value); }
	}

	public class Collision { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public enum KeyCode { None, Escape, Return, Space, UpArrow, DownArrow, LeftArrow, RightArrow }
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
