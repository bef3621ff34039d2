using UnityEngine;

public class GameConstants {

	// The level being played, and the first locked one.
	public static int levelNo;
	public static int LockFrom;

	/// <summary>
	/// Adds a source for the clip to the object and returns it, ready to play.
	/// </summary>
	public static AudioSource CreateAudioSource (AudioClip clip, GameObject obj) {
		AudioSource source = obj.AddComponent<AudioSource> ();
		source.clip = clip;
		return source;
	}
}
