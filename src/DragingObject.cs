using UnityEngine;

/// <summary>
/// Hands NGUI's press and drag on to the receiver, so a drag that starts on this object drags the
/// map.
/// </summary>
public class DragingObject : MonoBehaviour
{
    public GameObject reciever;

    private void OnPress(bool isDown)
    {
        if (reciever != null)
        {
            reciever.SendMessage("OnPress", isDown, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (reciever != null)
        {
            reciever.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        }
    }
}
