// Stand-in for the outside waypoint package (namespace SWS), written from the game's calls: movers
// that walk their object along a list of points. Its own path events are not here: the host sends
// the waypoint messages itself.
using UnityEngine;

namespace SWS {

	public class Tween {
		public bool isPaused;
	}

	/// <summary>Moves its object from point to point at speed, on scaled time, from StartMove.</summary>
	public abstract class WaypointMove : MonoBehaviour {
		public Vector3[] waypoints = new Vector3[0];
		public float speed = 5;
		public bool onStart;
		/// <summary>Null until StartMove.</summary>
		public Tween tween;
		int next;

		void Start () {
			if (onStart)
				StartMove ();
		}

		public void StartMove () {
			tween = new Tween ();
			next = 0;
			if (waypoints.Length > 0)
				transform.position = waypoints [0];
		}

		public void Pause () { if (tween != null) tween.isPaused = true; }
		public void Resume () { if (tween != null) tween.isPaused = false; }
		public void ChangeSpeed (float value) { speed = value; }

		void Update () {
			if (tween == null || tween.isPaused || next >= waypoints.Length)
				return;
			Vector3 way = waypoints [next] - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step)
				transform.position = waypoints [next++];
			else
				transform.position = transform.position + way.normalized * step;
		}
	}

	public class splineMove : WaypointMove { }

	public class bezierMove : WaypointMove { }

	/// <summary>Moves its object with its NavMeshAgent; the game only pauses it and sets its speed.</summary>
	public class navMove : MonoBehaviour {
		public bool isPaused;
		public void Pause (bool hold) { isPaused = true; }
		public void Resume () { isPaused = false; }
		public void ChangeSpeed (float value) { GetComponent<NavMeshAgent> ().speed = value; }
	}
}
