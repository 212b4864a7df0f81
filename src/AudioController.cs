using UnityEngine;

public enum AudioType
{
    GET_MONEY
}

/// <summary>
/// Plays the scene's clip for each AudioType through this object's AudioSource.
/// </summary>
public class AudioController : MonoInstance<AudioController>
{
    public AudioClip[] clips;

    public void play(AudioType type)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clips[(int) type];
        source.Play();
    }
}
