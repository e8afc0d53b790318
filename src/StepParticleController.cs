/*
 * Sends a particle effect along a curve to a point and can destroy it on arrival. Components are
 * looked up lazily and cached, and Awake mutes the audio when SoundManager has sound off.
 * MoveToPoint activates the object, starts the particles and hands the move to CurveMover. On
 * arrival, the caller's callback runs first. Then, if needDestroy is set, the particles stop and
 * the object is destroyed after any playing audio finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StepParticleController : MonoBehaviour
{
    private GameObject _cachedGameObject;
    public GameObject cachedGameObject
    {
        get
        {
            if (_cachedGameObject == null)
            {
                _cachedGameObject = gameObject;
            }

            return _cachedGameObject;
        }
    }

    private ParticleSystem _cachedParticleSystem;
    public ParticleSystem cachedParticleSystem
    {
        get
        {
            if (_cachedParticleSystem == null)
            {
                _cachedParticleSystem = GetComponent<ParticleSystem>();
            }
            return _cachedParticleSystem;
        }
    }

    private AudioSource _cachedAudioSource;
    public AudioSource cachedAudioSource
    {
        get
        {
            if (_cachedAudioSource == null)
            {
                _cachedAudioSource = GetComponent<AudioSource>();
            }

            return _cachedAudioSource;
        }
    }

    private CurveMover _mover;

    public CurveMover mover
    {
        get
        {
            if (_mover == null)
            {
                _mover = GetComponent<CurveMover>();
            }
            return _mover;
        }
    }

    private void Awake()
    {
        if(cachedAudioSource != null)
        {
            cachedAudioSource.mute = !SoundManager.instance.soundEnabled;
        }
    }

    public void MoveToPoint(Vector2 pos, float duration, bool needDestroy = false, System.Action callback = null)
    {
        cachedGameObject.SetActive(true);
        if(cachedParticleSystem != null)
        {
            cachedParticleSystem.Play();
        }
        
        // Without a CurveMover nothing moves and the callback is never called.
        if(mover != null)
        {
            mover.MoveTo(pos, duration, () =>
            {
                // The callback runs before any destruction, so it still sees the object alive.
                if(callback != null)
                {
                    callback();
                }

                if(needDestroy)
                {
                    if(cachedParticleSystem != null)
                    {
                        cachedParticleSystem.Stop();
                    }
                    // Destroying now would cut off the sound, so destruction waits until it ends.
                    if(cachedAudioSource != null && cachedAudioSource.isPlaying)
                    {
                        StartCoroutine(WaitAudioSourceForDestroy());
                    }
                    else
                    {
                        Destroy(cachedGameObject);
                    }
                }
            }, false);
        }
    }

    private IEnumerator WaitAudioSourceForDestroy()
    {
        // Polled once per frame; the particles have already been stopped.
        while(cachedAudioSource.isPlaying)
        {
            yield return null;
        }

        Destroy(cachedGameObject);
    }
}
