// Stand-in for the Unity engine: a material; nothing is rendered.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
