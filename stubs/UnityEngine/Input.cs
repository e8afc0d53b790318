// Stand-in for the Unity engine: the pointer, which the host moves.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
