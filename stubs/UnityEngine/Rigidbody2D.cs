// Stand-in for the Unity engine: a body with no physics.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
    }
}
