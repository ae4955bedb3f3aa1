/*
 * Copies the global audio-off flag onto this object's AudioSource every frame, so a toggle takes
 * effect on the next frame.
 */
using UnityEngine;

public class AudioVolume : MonoBehaviour
{
    public float maxVolume;

    AudioSource source;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        source.volume = Functions.audioOff ? 0f : maxVolume;
    }
}
