// Stand-in for the Unity engine: plays named clips for their length, frame by frame, and sends
// their events to its object; it moves nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private List<AnimationState> mStates = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get { return mStates.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return mStates.Exists(s => s.playing); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            mStates.Add(new AnimationState { name = newName, clip = clip });
        }

        /// <summary>
        /// Plays the first clip.
        /// </summary>
        public void Play()
        {
            if (mStates.Count > 0)
            {
                Play(mStates[0].name);
            }
        }

        /// <summary>
        /// Starts the clip from its beginning and stops the others; an inactive object plays
        /// nothing.
        /// </summary>
        public void Play(string animation)
        {
            // Here a clip that is already playing restarts from zero. Unity's Play stops the other
            // clips without rewinding one that is already playing, and it returns a bool, which
            // this one does not.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            foreach (AnimationState state in mStates)
            {
                state.playing = state.name == animation;
                state.time = 0f;
            }
        }

        public void Stop()
        {
            foreach (AnimationState state in mStates)
            {
                state.playing = false;
            }
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                state.playing = false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.playing;
        }

        internal override void Tick(float deltaTime)
        {
            foreach (AnimationState state in mStates)
            {
                if (!state.playing)
                {
                    continue;
                }

                float from = state.time;
                state.time += deltaTime * state.speed;
                state.playing = state.time < state.clip.length;
                foreach (AnimationEvent e in state.clip.events)
                {
                    if ((e.time > from || from == 0f) && e.time <= state.time)
                    {
                        gameObject.SendMessage(e.functionName);
                    }
                }
            }
        }
    }
}
