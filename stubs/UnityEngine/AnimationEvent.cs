// Stand-in for the Unity engine: a method a clip calls on its object at a time.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName { get; set; }

        public float time { get; set; }
    }
}
