// Stand-in for the Unity engine, not the engine itself: objects, components and behaviours, with
// just enough behaviour for the game's scripts to run on a console host (see Engine.cs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Unlike Unity, where ToString gives the name followed by the type in parentheses, this stub's
	/// ToString returns the name alone.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		// As in the engine, a destroyed object compares equal to null and is false in an if.
		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b) { return Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public IEnumerable<Component> Components { get { return components; } }

		/// <summary>
		/// This stub only sets the flag, while Unity's SetActive also calls OnEnable or OnDisable
		/// on the object's scripts.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			// Unity's GetComponentInChildren skips inactive children by default, but this stub
			// also searches inactive ones.
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method on every script of an active object, private ones too, with the value
		/// converted to its parameter; a method that returns IEnumerator runs as a coroutine.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				received |= Engine.Call (b, methodName, value);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		// Called each frame for the engine's own components that move or play by themselves.
		internal virtual void Tick () { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Timed { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll (t => t.owner == this && t.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			if (Engine.Resume (r))
				Engine.routines.Add (r);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler (x, y, z); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
	}
}
