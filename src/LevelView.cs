using UnityEngine;

/// <summary>
/// One level on an island: its number and stars; a click reports it to the island.
/// </summary>
public class LevelView : MonoBehaviour
{
    public Level model;
    public GameObject reciever;

    public TextMesh numberMesh;
    public TextMesh starsMesh;
    public Animation cachedAnimation;

    /// <summary>
    /// A view with no level keeps its prefab look.
    /// </summary>
    public void UpdateView()
    {
        if (model == null)
        {
            return;
        }

        numberMesh.text = model.Id.ToString();
        starsMesh.text = model.starsCollected.ToString();
    }

    public void Animate()
    {
        cachedAnimation.Play();
    }

    private void OnClick()
    {
        if (reciever != null)
        {
            reciever.SendMessage("OnLevelSelected", this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
