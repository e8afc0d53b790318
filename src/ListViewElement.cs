using UnityEngine;

/// <summary>
/// The base of a row in a list view.
/// </summary>
public class ListViewElement : MonoBehaviour
{
}
