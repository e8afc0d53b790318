// Stand-in for the Unity engine: keeps its parameters; plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            mBools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return mBools.TryGetValue(name, out value) && value;
        }
    }
}
