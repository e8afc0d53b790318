using UnityEngine;

/// <summary>
/// The base of the game screen's panels: shows and hides at once, and lets a back press pass.
/// </summary>
public class ParentUIController : MonoBehaviour
{
    public Animation cachedAnimation;
    public GameObject reciever;

    public virtual void OnDefaultShow(System.Action callback)
    {
        gameObject.SetActive(true);

        if (callback != null)
        {
            callback();
        }
    }

    public virtual void OnDefaultHide(System.Action callback)
    {
        gameObject.SetActive(false);

        if (callback != null)
        {
            callback();
        }
    }

    public virtual void OnBackPressed()
    {
    }
}
