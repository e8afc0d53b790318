// Stand-in for the Unity engine: the base of the game's scripts, with coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine's first step at once, then one step a frame until it ends or its object
        /// becomes inactive.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }

            KeyValuePair<MonoBehaviour, IEnumerator> coroutine = new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine);
            Engine.coroutines.Add(coroutine);
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(coroutine);
            }
        }
    }
}
