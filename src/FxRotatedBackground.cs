/*
 * Shows and hides a background by playing show and hide clips, and turns the GameObject off only
 * when the hide clip ends. Setting isShowed drives everything. When the object cannot play because
 * a parent is inactive, the request is kept in mShowOnEnable or onHideProccessing and resumed from
 * OnEnable. OnHiding polls the hide clip each frame and skips the deactivation if a show cancels
 * the hide in the meantime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FxRotatedBackground : MonoBehaviour
{
    /// <summary>
    /// Initial state, read once in Awake.
    /// </summary>
    [SerializeField]
    private bool m_isShowed;

    private bool _isShowed;
    private bool onHideProccessing;
    private bool mShowOnEnable;

    public Animation backAnimation;
    public string showAnimationName;
    public string hideAnimationName;

    public bool isShowed
    {
        get
        {
            return _isShowed;
        }

        set
        {
            if(_isShowed == value)
            {
                return;
            }

            _isShowed = value;

            if(_isShowed)
            {
                gameObject.SetActive(true);
                onHideProccessing = false;

                // An inactive parent can keep the object inactive in the hierarchy even after
                // SetActive(true); the show clip then waits for OnEnable.
                if(gameObject.activeInHierarchy)
                {
                    if(backAnimation.IsPlaying(hideAnimationName))
                    {
                        backAnimation.Stop(hideAnimationName);
                    }
                    backAnimation.Play(showAnimationName);
                }
                else
                {
                    mShowOnEnable = true;
                }
            }
            else
            {
                // A coroutine cannot be started on an inactive object, so a hide request there
                // deactivates it at once without the clip.
                if(!gameObject.activeInHierarchy)
                {
                    gameObject.SetActive(false);
                    return;
                }

                if(backAnimation.IsPlaying(showAnimationName))
                {
                    backAnimation.Stop(showAnimationName);
                }

                onHideProccessing = true;
                backAnimation.Play(hideAnimationName);

                StartCoroutine(OnHiding());
            }
        }
    }

    private void Awake()
    {
        _isShowed = m_isShowed;

        gameObject.SetActive(_isShowed);
    }

    private void OnEnable()
    {
        if(mShowOnEnable)
        {
            mShowOnEnable = false;
            // Resetting the field first keeps the setter from returning early on an unchanged
            // value, so the show clip actually plays.
            _isShowed = false;
            isShowed = true;
        }
        else if(onHideProccessing)
        {
            // A hide cut off by a parent's deactivation plays again, then deactivates this object.
            backAnimation.Play(hideAnimationName);
            StartCoroutine(OnHiding());
        }
    }

    private void OnDisable()
    {
        // Deactivation stops this object's coroutines. A show clip still running is stopped and
        // flagged to replay on the next enable, and a running hide clip is stopped as well.
        if(_isShowed)
        {
            if(backAnimation.IsPlaying(showAnimationName))
            {
                backAnimation.Stop(showAnimationName);
                
                _isShowed = true;
                mShowOnEnable = true;
            }
        }
        else
        {
            if(backAnimation.IsPlaying(hideAnimationName))
            {
                backAnimation.Stop(hideAnimationName);
            }
        }
    }

    private IEnumerator OnHiding()
    {
        while(onHideProccessing && backAnimation.IsPlaying(hideAnimationName))
        {
            yield return null;
        }

        // A show during the hide clears this flag, which leaves the object active.
        if(onHideProccessing)
        {
            onHideProccessing = false;
            gameObject.SetActive(false);
        }
    }
}
