// Stand-in for the Unity engine: the base of every engine object, with Unity's null rule (a
// destroyed object equals null) and the copying behind Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a;
            bool bAlive = b;
            if (!aAlive || !bAlive)
            {
                return aAlive == bAlive;
            }

            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Copies the original's object with its children and components. Serialized fields are
        /// copied, with references into the original pointing at their copies; then the copy wakes
        /// as any new object does. For a component, the copy's matching component is returned.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            if ((object)source == null)
            {
                source = ((Component)(object)original).gameObject;
            }

            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(copies);
            copy.name = source.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (!(pair.Key is Component) || pair.Key is Transform)
                {
                    continue;
                }

                foreach (FieldInfo field in SerializedFields(pair.Key.GetType()))
                {
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                }
            }

            if (copy.activeInHierarchy)
            {
                copy.Propagate(true);
            }

            return (T)copies[original];
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            obj.Release();
        }

        /// <summary>
        /// Keeps the object's root through Engine.LoadScene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
            go.keptOnLoad = true;
        }

        internal virtual void Release()
        {
            destroyed = true;
        }

        /// <summary>
        /// The fields the engine keeps for a component: all of an engine type's own, and the public
        /// or [SerializeField] ones of a script whose type the engine can store.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Namespace == "UnityEngine" ||
                        ((f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }

            if (IsList(type))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }

            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.Namespace == "UnityEngine";
        }

        internal static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }

            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object copy;
                return copies.TryGetValue(obj, out copy) ? copy : obj;
            }

            Type type = value.GetType();
            if (type.IsArray)
            {
                Array array = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return copy;
            }

            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, copies));
                }
                return copy;
            }

            // An engine value object, such as an animation state: a copy of its own.
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        }
    }
}
