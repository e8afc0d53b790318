// Stand-in for the Unity engine: plays its clip for the clip's length; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float mTime;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool mute { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            mTime = 0f;
            isPlaying = clip;
        }

        internal override void Tick(float deltaTime)
        {
            mTime += deltaTime;
            isPlaying = isPlaying && mTime < clip.length;
        }
    }
}
