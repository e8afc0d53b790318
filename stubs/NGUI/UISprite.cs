// Stand-in for the NGUI library: a sprite widget; it draws nothing and keeps its state.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float alpha = 1f;
    public string spriteName;

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}
