// Stand-in for the Unity engine: position, scale and hierarchy (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform mParent;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return (object)mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = (object)mParent == null ? value : value - mParent.position; }
        }

        /// <summary>
        /// Keeps the world position; the object wakes or is disabled when the new parent changes
        /// whether it is active in the hierarchy.
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 worldPosition = position;
                bool wasActive = gameObject.activeInHierarchy;
                Attach(value);
                position = worldPosition;
                if (wasActive != gameObject.activeInHierarchy)
                {
                    gameObject.Propagate(!wasActive);
                }
            }
        }

        internal void Attach(Transform newParent)
        {
            if ((object)mParent != null)
            {
                mParent.children.Remove(this);
            }

            mParent = newParent;
            if ((object)newParent != null)
            {
                newParent.children.Add(this);
            }
        }
    }
}
