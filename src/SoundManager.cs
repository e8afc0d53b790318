/*
 * Plays an AudioSource only while soundEnabled is true; the last SoundManager to wake becomes the
 * shared instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public bool soundEnabled = true;

    private void Awake()
    {
        instance = this;
    }

    public void Play(AudioSource source)
    {
        if (soundEnabled)
        {
            source.Play();
        }
    }
}
