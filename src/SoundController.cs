/*
 * Holds the shared audio sources. At Start, each assigned clip gets a new AudioSource on this
 * object from GameConstants.CreateAudioSource, replacing the matching source field. Sources
 * without a clip keep their assigned value. Other scripts, such as the chase controller that
 * fetches it from the MainCamera, call Play on these sources.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {


    public AudioSource ButtonAudioSource;
    public AudioClip ButtonAudioClip;

    public AudioSource BaooowAudioSource;
    public AudioClip BaooowAudioClip;

    public AudioSource TickAudioSource;
    public AudioClip TickAudioClip;

    public AudioSource DetectedAudioSource;
    public AudioClip DetectedAudioClip;

    public AudioSource ClearAudioSource;
    public AudioClip ClearAudioClip;

    void Start()
    {
        if (ButtonAudioClip)
            ButtonAudioSource = GameConstants.CreateAudioSource(ButtonAudioClip, this.gameObject);

        if (BaooowAudioClip)
            BaooowAudioSource = GameConstants.CreateAudioSource(BaooowAudioClip, this.gameObject);

        if (TickAudioClip)
            TickAudioSource = GameConstants.CreateAudioSource(TickAudioClip, this.gameObject);

        if (DetectedAudioClip)
            DetectedAudioSource = GameConstants.CreateAudioSource(DetectedAudioClip, this.gameObject);

        if (ClearAudioClip)
            ClearAudioSource = GameConstants.CreateAudioSource(ClearAudioClip, this.gameObject);


    }
}
