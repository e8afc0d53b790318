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

        // The flag is set back to true on release rather than false, so the next release counts as
        // a click until a drag is seen.
        mDragNotStarted = true;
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
    /// OnMouseUp and this handler both play the sound on one click.
    /// </summary>
    void OnMouseUpAsButton()
    {
        if (trigger == Trigger.OnClick)
        {
             NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }
}
