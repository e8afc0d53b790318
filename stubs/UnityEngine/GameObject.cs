// Stand-in for the Unity engine: a game object, its components, activation and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool keptOnLoad;
        private bool mActiveSelf = true;

        /// <summary>
        /// A new object joins the scene, unless the host is building a prefab; each component wakes
        /// as it is added.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.buildingAssets;
            if (!isAsset)
            {
                Engine.scene.Add(this);
            }

            AddComponent(typeof(Transform), true);
            foreach (Type type in components)
            {
                AddComponent(type, true);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return mActiveSelf && !isAsset && !destroyed && ((object)parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also reads a name that contains slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.scene.Find(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }

            bool wasActive = activeInHierarchy;
            mActiveSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Propagate(!wasActive);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Unlike Unity's AddComponent, this adds the type exactly as given: RequireComponent
        /// attributes add nothing first, and a second Transform is accepted.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0], SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Send(methodName, new object[] { value }, options);
        }

        private void Send(string methodName, object[] args, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && c.Receive(methodName, args))
                {
                    received = true;
                }
            }

            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Wakes the behaviours of an object that became active in the hierarchy, or disables them
        /// when it became inactive, down through its active children.
        /// </summary>
        internal void Propagate(bool active)
        {
            foreach (Component c in components.ToArray())
            {
                if (activeInHierarchy != active)
                {
                    return;
                }

                Behaviour b = c as Behaviour;
                if ((object)b != null)
                {
                    b.Activate(active);
                }
            }

            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Propagate(active);
                }
            }
        }

        internal Component AddComponent(Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            foreach (System.Reflection.FieldInfo field in SerializedFields(type))
            {
                if (field.GetValue(c) != null)
                {
                    continue;
                }

                if (field.FieldType.IsArray)
                {
                    field.SetValue(c, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
                else if (IsList(field.FieldType))
                {
                    field.SetValue(c, Activator.CreateInstance(field.FieldType));
                }
            }

            components.Add(c);
            Behaviour b = c as Behaviour;
            if (wake && (object)b != null && activeInHierarchy)
            {
                b.Activate(true);
            }

            return c;
        }

        /// <summary>
        /// A new object with this one's state, children and components, not yet awake; every
        /// original is mapped to its copy.
        /// </summary>
        internal GameObject Clone(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.mActiveSelf = mActiveSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copies[this] = copy;
            copies[transform] = copy.transform;

            for (int i = 1; i < components.Count; i++)
            {
                copies[components[i]] = copy.AddComponent(components[i].GetType(), false);
            }

            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copies).transform.Attach(copy.transform);
            }

            return copy;
        }

        internal override void Release()
        {
            if (destroyed)
            {
                return;
            }

            SetActive(false);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Release();
            }

            foreach (Component c in components)
            {
                c.destroyed = true;
            }

            transform.Attach(null);
            Engine.scene.Remove(this);
            destroyed = true;
        }
    }
}
