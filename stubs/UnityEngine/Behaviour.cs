// Stand-in for the Unity engine: a component that can be enabled, with the engine's Awake,
// OnEnable and OnDisable calls.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;
        private bool mEnabled = true;
        private bool mEnableCalled;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                mEnabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Notify(value);
                }
            }
        }

        /// <summary>
        /// Awake once, then OnEnable, as the object becomes active; OnDisable and the end of its
        /// coroutines as it becomes inactive.
        /// </summary>
        internal void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Receive("Awake");
            }

            Notify(active && mEnabled && gameObject.activeInHierarchy);
            if (!active)
            {
                Engine.coroutines.RemoveAll(c => ReferenceEquals(c.Key, this));
            }
        }

        /// <summary>
        /// Advances what the engine plays (clips, sounds) by one frame.
        /// </summary>
        internal virtual void Tick(float deltaTime)
        {
        }

        private void Notify(bool enable)
        {
            if (enable == mEnableCalled)
            {
                return;
            }

            mEnableCalled = enable;
            Receive(enable ? "OnEnable" : "OnDisable");
        }

        internal override void Release()
        {
            Activate(false);
            base.Release();
        }
    }
}
