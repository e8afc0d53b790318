using UnityEngine;

/// <summary>
/// Puts color on its object's TextMesh every frame, so callers may change it in place.
/// </summary>
public class TextMeshColorer : MonoBehaviour
{
    public Color color = Color.white;

    private TextMesh mTextMesh;

    private void Awake()
    {
        mTextMesh = GetComponent<TextMesh>();
    }

    private void Update()
    {
        mTextMesh.color = color;
    }
}
