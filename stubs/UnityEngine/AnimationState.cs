// Stand-in for the Unity engine: a clip's place in an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        public float speed = 1f;
        internal string name;
        internal float time;
        internal bool playing;

        public AnimationClip clip { get; internal set; }
    }
}
