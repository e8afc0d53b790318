using UnityEngine;

/// <summary>
/// Plays a click sound on release unless the pointer moved at least dragDelta pixels on either axis
/// since the press.
/// </summary>
public class MapButtonSound : MonoBehaviour
{
    public AudioClip audioClip;

    public enum Trigger
    {
        OnClick,
    }
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    public float dragDelta = 15f;

    private bool mDragNotStarted = false;
    private Vector2 oldPos;
    private Vector2 newPos;

    void OnMouseDown()
    {
        mDragNotStarted = true;
        oldPos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        if (mDragNotStarted && trigger == Trigger.OnClick)
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }

        // The release is heard once: OnMouseUpAsButton, which follows, plays nothing for it.
        mDragNotStarted = false;
    }

    void OnMouseDrag()
    {
        newPos = Input.mousePosition;

        if (Mathf.Abs(newPos.x - oldPos.x) >= dragDelta || Mathf.Abs(newPos.y - oldPos.y) >= dragDelta)
        {
            mDragNotStarted = false;
        }
    }

    /// <summary>
    /// Plays only for a release that OnMouseUp has not heard, and not after a drag.
    /// </summary>
    void OnMouseUpAsButton()
    {
        if (mDragNotStarted && trigger == Trigger.OnClick)
        {
             NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }
}
