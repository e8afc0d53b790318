// Stand-in for the Unity engine: a part of a game object, and the engine's way of calling its
// methods by name.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Calls the method of that name, public or private, that takes no parameter or the one
        /// value given; false when there is none.
        /// </summary>
        internal bool Receive(string methodName, params object[] args)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName)
                    {
                        continue;
                    }

                    ParameterInfo[] parameters = method.GetParameters();
                    bool takesValue = parameters.Length == 1 && args.Length == 1 &&
                        (args[0] == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(args[0]));
                    if (parameters.Length != 0 && !takesValue)
                    {
                        continue;
                    }

                    try
                    {
                        method.Invoke(this, takesValue ? args : null);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return true;
                }
            }

            return false;
        }

        internal override void Release()
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }
}
