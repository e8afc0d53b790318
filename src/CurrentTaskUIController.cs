/*
 * Restores full opacity (alpha 1) on every non-null sprite and text colorer in the two public
 * arrays, and leaves their other color channels as they are.
 */
using UnityEngine;

public class CurrentTaskUIController : MonoBehaviour
{
    public UISprite[] sprites;
    public TextMeshColorer[] textMeshes;

    public void Reset()
    {
        for(int i = 0; i < sprites.Length; i++)
        {
            if(sprites[i] != null)
            {
                sprites[i].alpha = 1;
            }
        }

        for(int i = 0; i < textMeshes.Length; i++)
        {
            if(textMeshes[i] != null)
            {
                textMeshes[i].color.a = 1;
            }
        }
    }
}
