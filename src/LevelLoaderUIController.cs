/*
 * Shows a loading overlay with a clip, removes it again, and reports completion through callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelLoaderUIController : MonoBehaviour
{
    public Animation cachedAnimation;

    public string showAnimationName;
    
    public string hideAnimationName;

    public void ShowLoader(System.Action callback)
    {
        // The object is activated before the coroutine starts, because Unity cannot start a
        // coroutine on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(OnShowingLoader(callback));
    }

    public void HideLoader(System.Action callback)
    {
        StartCoroutine(OnHidingLoader(callback));
    }

    private IEnumerator OnShowingLoader(System.Action callback)
    {
        while(cachedAnimation.IsPlaying(showAnimationName))
        {
            yield return null;
        }

        cachedAnimation.Play(showAnimationName);

        while(cachedAnimation.IsPlaying(showAnimationName))
        {
            yield return null;
        }

        if(callback != null)
        {
            callback();
        }
    }

    private IEnumerator OnHidingLoader(System.Action callback)
    {
        // Waits one frame first. With a callback, the callback runs and the object turns off at
        // once, skipping the hide clip. Without one, the hide clip plays and the object is left
        // active.
        yield return null;

        if(callback != null)
        {
            callback();
            gameObject.SetActive(false);
            yield break;
        }

        while(cachedAnimation.IsPlaying(hideAnimationName))
        {
            yield return null;
        }

        cachedAnimation.Play(hideAnimationName);

        while(cachedAnimation.IsPlaying(hideAnimationName))
        {
            yield return null;
        }
        
        if(callback != null)
        {
            callback();
        }

    }
}
