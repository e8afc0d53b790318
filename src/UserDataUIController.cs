/*
 * A list element that shows its model's score; call UpdateView only after model and scoreMesh are
 * set.
 */
using UnityEngine;

public class UserDataUIController : ListViewElement
{
    public UserData model;
    public TextMesh scoreMesh;

    public void UpdateView()
    {
        scoreMesh.text = model.score.ToString();
    }
}
