// Stand-in for the Unity engine: a sound is its length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
