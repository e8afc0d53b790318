/*
 * Checks effect components and UI panels in a simulated scene. Each fact builds one component with
 * Make and sets its fields in the setup lambda, drives time with Engine.PlayFrames or Play, and
 * asserts positions, playing clips, callbacks and active state. EffectTests covers shaking,
 * moving, step particles and the rotated background, including under an inactive parent.
 * PanelTests covers the level loader, the exit panel, the game background, the current-task reset
 * and the map button sound.
 */
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void AShakeJittersAroundTheRestPositionAndSettlesBack()
    {
        ShakeController shake = Make<ShakeController>(s =>
        {
            s.transform.localPosition = new Vector3(5f, 5f, 1f);
            s.shakeDecay = 2f;
            s.maxIntensity = 0.5f;
        });

        // An intensity of 10 is far above maxIntensity, yet after one frame x must stay within 5 ±
        // 0.5, so the offset is capped at maxIntensity around the rest position.
        shake.Shake(10f);
        Engine.PlayFrames(1, Scene.FRAME);
        Assert.NotEqual(new Vector3(5f, 5f, 1f), shake.transform.localPosition);
        Assert.InRange(shake.transform.localPosition.x, 4.5f, 5.5f);

        // With a decay of 2 the shake has died out by 0.3 s, and the position is back exactly at
        // (5, 5, 1), not merely close to it.
        Play(0.3f);
        Assert.Equal(new Vector3(5f, 5f, 1f), shake.transform.localPosition);
    }

    [Fact]
    public void AMoverMovesToItsTargetAndStops()
    {
        Mover mover = Make<Mover>(m => m.speed = 60f);
        // Setting movePosition after Make starts the move without any other call.
        mover.movePosition = new Vector3(3f, -2f, 0f);

        Engine.PlayFrames(2, Scene.FRAME);
        // After two frames y already sits on its target while x still lags by 1, so the mover has
        // not yet arrived.
        Assert.Equal(new Vector3(2f, -2f, 0f), mover.transform.localPosition);

        Engine.PlayFrames(2, Scene.FRAME);
        Assert.Equal(new Vector3(3f, -2f, 0f), mover.transform.localPosition);
        // On arrival the position is exact and the mover disables itself, so it stops updating.
        Assert.False(mover.enabled);
    }

    [Fact]
    public void AStepParticleFliesCallsBackAndGoesOnceItsSoundEnds()
    {
        StepParticleController particle = Make<StepParticleController>(p =>
        {
            p.gameObject.AddComponent<ParticleSystem>();
            p.gameObject.AddComponent<CurveMover>();
            // The 0.5 s clip sets how long the particle outlives its flight.
            p.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        });
        bool arrived = false;

        particle.cachedAudioSource.Play();
        // The flight lasts 0.2 s to a Vector2 target: the particle lands at z 0 and the callback
        // runs on arrival.
        particle.MoveToPoint(new Vector2(30f, 40f), 0.2f, true, () => arrived = true);
        Assert.True(particle.cachedParticleSystem.isPlaying);

        Play(0.2f);
        Assert.True(arrived);
        Assert.Equal(new Vector3(30f, 40f, 0f), particle.transform.position);
        // Arrival stops the particle system, but the object, tested through its bool conversion,
        // survives while its sound still plays.
        Assert.False(particle.cachedParticleSystem.isPlaying);
        Assert.True(particle);

        Play(0.3f);
        // At 0.5 s in total, the clip's length, the particle is gone.
        Assert.False(particle);
    }

    [Fact]
    public void ARotatedBackgroundShowsAndHidesWithItsClips()
    {
        FxRotatedBackground fx = Make<FxRotatedBackground>(f =>
        {
            f.backAnimation = Scene.Animate(f.gameObject, "Show", "Hide");
            f.showAnimationName = "Show";
            f.hideAnimationName = "Hide";
        });
        // The background starts inactive.
        Assert.False(fx.gameObject.activeSelf);

        fx.isShowed = true;
        Assert.True(fx.backAnimation.IsPlaying("Show"));

        fx.isShowed = false;
        // Hiding plays the Hide clip while the object stays active, and it deactivates only once
        // the clip has ended; CLIP_LENGTH plus 0.1 s gives that margin.
        Assert.True(fx.backAnimation.IsPlaying("Hide"));
        Assert.True(fx.gameObject.activeSelf);
        Play(Scene.CLIP_LENGTH + 0.1f);
        Assert.False(fx.gameObject.activeSelf);
    }

    [Fact]
    public void ARotatedBackgroundUnderAnInactiveParentShowsOrHidesOnceTheParentIsActive()
    {
        FxRotatedBackground fx = null;
        GameObject parent = Make<Transform>(t =>
        {
            fx = Scene.Child(t.gameObject, "Fx", typeof(FxRotatedBackground)).GetComponent<FxRotatedBackground>();
            fx.backAnimation = Scene.Animate(fx.gameObject, "Show", "Hide");
            fx.showAnimationName = "Show";
            fx.hideAnimationName = "Hide";
        }).gameObject;
        parent.SetActive(false);

        fx.isShowed = true;
        // Under an inactive parent the request is held and nothing plays.
        Assert.False(fx.backAnimation.isPlaying);

        parent.SetActive(true);
        // Reactivating the parent plays the held Show clip.
        Assert.True(fx.backAnimation.IsPlaying("Show"));

        fx.isShowed = false;
        // A hide requested while active still completes across a deactivation and reactivation of
        // the parent, ending with the object inactive.
        parent.SetActive(false);
        parent.SetActive(true);
        Play(Scene.CLIP_LENGTH + 0.1f);
        Assert.False(fx.gameObject.activeSelf);
    }
}

public class PanelTests : GameTest
{
    [Fact]
    public void TheLoaderShowsThenHidesAtOnceWithACallbackOrWithItsClipWithout()
    {
        LevelLoaderUIController loader = GUIManager.instance.levelLoader;
        int calls = 0;
        // Opening the map starts the loader's hide, so that clip is played out first to leave the
        // loader idle.
        OpenMap();
        Play(Scene.CLIP_LENGTH + 0.1f);

        loader.ShowLoader(() => calls++);
        Assert.True(loader.cachedAnimation.IsPlaying("LoaderShow"));
        Play(Scene.CLIP_LENGTH + 0.1f);
        // The show callback runs once, after the clip ends.
        Assert.Equal(1, calls);

        loader.HideLoader(() => calls++);
        Engine.PlayFrames(1, Scene.FRAME);
        // Given a callback, HideLoader runs it and deactivates the loader within one frame,
        // without playing LoaderHide.
        Assert.Equal(2, calls);
        Assert.False(loader.gameObject.activeSelf);
        Assert.False(loader.cachedAnimation.IsPlaying("LoaderHide"));

        loader.ShowLoader(null);
        Play(Scene.CLIP_LENGTH + 0.1f);
        loader.HideLoader(null);
        Engine.PlayFrames(1, Scene.FRAME);
        // Without a callback the loader plays LoaderHide and stays active while it runs.
        Assert.True(loader.cachedAnimation.IsPlaying("LoaderHide"));
        Assert.True(loader.gameObject.activeSelf);
    }

    [Fact]
    public void TheExitPanelPlaysItsClipsAndABackPressDeclinesTheExit()
    {
        MessageRecorder receiver = new GameObject("Receiver", typeof(MessageRecorder)).GetComponent<MessageRecorder>();
        GameExitPanelUIController panel = Make<GameExitPanelUIController>(p =>
        {
            p.cachedAnimation = Scene.Animate(p.gameObject, "Show", "Hide");
            p.DefaultShowName = "Show";
            p.DefaultHideName = "Hide";
            p.reciever = receiver.gameObject;
        });
        int calls = 0;

        panel.OnDefaultShow(() => calls++);
        Assert.True(panel.cachedAnimation.IsPlaying("Show"));
        Play(Scene.CLIP_LENGTH + 0.1f);
        // Each callback runs once, after its clip has finished.
        Assert.Equal(1, calls);

        panel.OnDefaultHide(() => calls++);
        Assert.True(panel.cachedAnimation.IsPlaying("Hide"));
        Play(Scene.CLIP_LENGTH + 0.1f);
        Assert.Equal(2, calls);

        panel.OnBackPressed();
        // A back press declines the exit: the receiver records the decline message and nothing
        // else.
        Assert.Equal(new object[] { "OnExitDeclineButtonPressed" }, receiver.messages);
    }

    [Fact]
    public void TheGameBackgroundShowsTheMiniGameAndResets()
    {
        GameBackgroundUIController background = Make<GameBackgroundUIController>(b =>
        {
            b.miniGameBackground = Child<UISprite>(b);
            b.miniGameAnimation = Scene.Animate(b.gameObject, "MiniGame");
        });
        background.miniGameBackground.alpha = 0.6f;

        background.ShowMinigameBackground();
        Assert.True(background.miniGameAnimation.IsPlaying("MiniGame"));

        background.ResetPanel();
        Assert.False(background.miniGameAnimation.isPlaying);
        // ResetPanel stops the mini-game clip and drops the background's alpha from 0.6 to 0.
        Assert.Equal(0f, background.miniGameBackground.alpha);
    }

    [Fact]
    public void ResettingTheCurrentTaskRestoresFullAlpha()
    {
        TextMeshColorer colorer = null;
        CurrentTaskUIController task = Make<CurrentTaskUIController>(t =>
        {
            colorer = Scene.Child(t.gameObject, "Text", typeof(TextMesh), typeof(TextMeshColorer)).GetComponent<TextMeshColorer>();
            // The null second entry checks that Reset passes over a missing sprite without
            // failing.
            t.sprites = new[] { Child<UISprite>(t), null };
            t.textMeshes = new[] { colorer };
        });
        task.sprites[0].alpha = 0.2f;
        colorer.color.a = 0.2f;

        task.Reset();
        // Both the sprite and the TextMesh behind the colorer must read full alpha again, up from
        // 0.2, once a frame has run.
        Engine.PlayFrames(1, Scene.FRAME);

        Assert.Equal(1f, task.sprites[0].alpha);
        Assert.Equal(1f, colorer.GetComponent<TextMesh>().color.a);
    }

    [Fact]
    public void AMapButtonSoundsOnReleaseUnlessThePointerMoved()
    {
        MapButtonSound button = Make<MapButtonSound>(b => b.audioClip = new AudioClip { length = 0.2f });
        // The pointer position decides whether the release counts as a click.
        Input.mousePosition = new Vector3(100f, 100f, 0f);

        button.gameObject.SendMessage("OnMouseDown");
        button.gameObject.SendMessage("OnMouseUp");
        button.gameObject.SendMessage("OnMouseUpAsButton");
        // The sound plays on the NGUITools object's audio source, using the button's own clip.
        AudioSource sound = GameObject.Find("NGUITools").GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Same(button.audioClip, sound.clip);

        // Waiting 0.2 s, the clip's length, lets the first sound end, so the second check starts
        // silent.
        Play(0.2f);
        button.gameObject.SendMessage("OnMouseDown");
        // A 15-unit move between press and release is enough to suppress the sound.
        Input.mousePosition = new Vector3(100f, 115f, 0f);
        button.gameObject.SendMessage("OnMouseDrag");
        button.gameObject.SendMessage("OnMouseUp");
        button.gameObject.SendMessage("OnMouseUpAsButton");
        Assert.False(sound.isPlaying);
    }
}
