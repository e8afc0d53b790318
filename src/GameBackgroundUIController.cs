/*
 * Plays the mini-game background clip on request. On reset it stops the clip and makes the
 * mini-game sprite fully transparent.
 */
using UnityEngine;

public class GameBackgroundUIController : ParentUIController
{
    public UISprite defaultGameBackground;
    public UISprite miniGameBackground;
    public Animation miniGameAnimation;

    public void ResetPanel()
    {
        miniGameAnimation.Stop();
        miniGameBackground.alpha = 0;
    }

    public void ShowMinigameBackground()
    {
        miniGameAnimation.Play();
    }
}
