// Stand-in for the map camera's blur image effect. Rendering isn't rebuilt: it is a behaviour with
// nothing of its own, switched on and off through enabled.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
