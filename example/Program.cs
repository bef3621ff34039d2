using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: starts the first scene, or the one named, and turns each typed command into
/// frames, a key press, a move of the player's dog, or the message that a button's On Click, an
/// animation event or a waypoint event sends.
/// </summary>
public static class Program {

	const string Usage = "commands: wait SECONDS | key KEY | send OBJECT METHOD [ARG] | move OBJECT X Y Z | show OBJECT";

	public static void Main (string[] args) {
		Scenes.Register ();
		Engine.Load (args.Length > 0 ? args [0] : "StartLoading");
		Engine.Frame ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Do (line);
	}

	public static void Do (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (words.Length == 0)
				return;
			if (words [0] == "wait") {
				Engine.Run (Number (words [1]));
			} else if (words [0] == "key") {
				Engine.Press (Enum.Parse<KeyCode> (words [1], true));
				Engine.Frame ();
			} else if (words [0] != "send" && words [0] != "move" && words [0] != "show") {
				Console.WriteLine (Usage);
			} else {
				GameObject target = Find (words [1]);
				if (!target) {
					Console.WriteLine ("no object named " + words [1]);
				} else if (words [0] == "send") {
					if (!target.activeInHierarchy)
						Console.WriteLine (words [1] + " is not active");
					target.SendMessage (words [2], words.Length > 3 ? Arg (string.Join (" ", words.Skip (3))) : null);
				} else if (words [0] == "move") {
					target.transform.position = new Vector3 (Number (words [2]), Number (words [3]), Number (words [4]));
				} else {
					Show (target);
				}
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine (Usage);
		}
	}

	/// <summary>
	/// The object of that name, preferring one that is shown, then one in a part of the scene that
	/// is shown, so that "Criminal" is the criminal of the level being played.
	/// </summary>
	public static GameObject Find (string name) {
		GameObject[] named = Engine.Objects.Where (o => o.name == name).ToArray ();
		return named.FirstOrDefault (o => o.activeInHierarchy)
			?? named.FirstOrDefault (o => o.transform.parent == null || o.transform.parent.gameObject.activeInHierarchy)
			?? named.FirstOrDefault ();
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static object Arg (string text) {
		float number;
		bool flag;
		if (float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			return number;
		if (bool.TryParse (text, out flag))
			return flag;
		return (object)Find (text) ?? text;
	}

	static void Show (GameObject o) {
		Console.WriteLine (o.name + ": " + (o.activeInHierarchy ? "active" : o.activeSelf ? "hidden with its parent" : "inactive")
			+ ", at " + o.transform.position + ", heading " + Math.Round (o.transform.eulerAngles.y)
			+ (o.transform.localScale.ToString () != Vector3.one.ToString () ? ", scale " + o.transform.localScale : ""));
		foreach (Component c in o.Components) {
			Text text = c as Text;
			Image image = c as Image;
			Animator animator = c as Animator;
			AudioSource audio = c as AudioSource;
			Light light = c as Light;
			Animation animation = c as Animation;
			Behaviour behaviour = c as Behaviour;
			if (text)
				Console.WriteLine ("  text \"" + text.text + "\"");
			if (image)
				Console.WriteLine ("  image " + (image.sprite ? image.sprite.name : "none") + ", colour " + image.color);
			if (animator)
				Console.WriteLine ("  animator" + (animator.enabled ? "" : " (off)") + " " + string.Join (", ", animator.Bools.Select (b => b.Key + "=" + b.Value)));
			if (audio && audio.isPlaying)
				Console.WriteLine ("  playing " + audio.clip.name + (audio.loop ? " (loop)" : ""));
			if (light)
				Console.WriteLine ("  light " + light.color);
			if (animation && animation.playing != null)
				Console.WriteLine ("  animation " + animation.playing);
			if (behaviour && !behaviour.enabled && !animator)
				Console.WriteLine ("  " + c.GetType ().Name + " off");
		}
		foreach (string drawn in GUI.DrawnBy (o))
			Console.WriteLine ("  gui " + drawn);
	}
}
