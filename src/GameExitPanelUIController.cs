/*
 * Runs the panel's default show and hide clips as coroutines and calls back when each clip ends.
 * The back button is treated as declining the exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameExitPanelUIController : ParentUIController
{
    public string DefaultShowName;
    public string DefaultHideName;

    public override void OnDefaultShow(System.Action callback)
    {
        StartCoroutine(OnDefaultShowing(callback));
    }

    public override void OnDefaultHide(System.Action callback)
    {
        StartCoroutine(OnDefaultHiding(callback));
    }

    /// <summary>
    /// Waits out the clip if it is already running, plays it again, waits for it to end, then
    /// invokes the optional callback. The hiding coroutine follows the same steps with its own
    /// clip.
    /// </summary>
    private IEnumerator OnDefaultShowing(System.Action callback)
    {
        while (cachedAnimation.IsPlaying(DefaultShowName))
        {
            yield return null;
        }

        cachedAnimation.Play(DefaultShowName);

        while (cachedAnimation.IsPlaying(DefaultShowName))
        {
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }

    private IEnumerator OnDefaultHiding(System.Action callback)
    {
        while (cachedAnimation.IsPlaying(DefaultHideName))
        {
            yield return null;
        }

        cachedAnimation.Play(DefaultHideName);

        while (cachedAnimation.IsPlaying(DefaultHideName))
        {
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }

    public override void OnBackPressed()
    {
        if(reciever != null)
        {
            // SendMessage calls a method with this name on the reciever's components.
            reciever.SendMessage("OnExitDeclineButtonPressed");
        }
    }
}
