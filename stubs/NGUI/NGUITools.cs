// Stand-in for the NGUI library: plays interface sounds through one AudioSource.
using UnityEngine;

public static class NGUITools
{
    private static AudioSource mSource;

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (mSource == null)
        {
            mSource = new GameObject("NGUITools", typeof(AudioSource)).GetComponent<AudioSource>();
        }

        mSource.clip = clip;
        mSource.volume = volume;
        mSource.pitch = pitch;
        mSource.Play();
        return mSource;
    }
}
