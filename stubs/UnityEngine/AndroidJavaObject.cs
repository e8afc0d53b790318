// Stand-in for the Unity engine: a Java object of an Android plug-in. Java can't run here, so it
// keeps each call it receives, method and arguments, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<AndroidJavaObject> created = new List<AndroidJavaObject>();

        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            created.Add(this);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new KeyValuePair<string, object[]>(methodName, args));
        }
    }
}
