// Stand-in for the Unity engine: the host's side of it. The host (the example and the tests)
// loads a scene, registers prefabs and plays frames; the engine calls the game's behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool buildingAssets;

        /// <summary>
        /// Starts a new, empty scene: every object but those kept by DontDestroyOnLoad is destroyed
        /// and the prefabs are forgotten.
        /// </summary>
        public static void LoadScene()
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.keptOnLoad && (object)go.transform.parent == null)
                {
                    go.Release();
                }
            }

            prefabs.Clear();
            destroyQueue.Clear();
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>
        /// Builds an object that stays out of the scene (no Awake, Start or Update) and registers it
        /// under path for Resources.Load.
        /// </summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            bool wasBuilding = buildingAssets;
            buildingAssets = true;
            try
            {
                GameObject prefab = build();
                prefabs[path] = prefab;
                return prefab;
            }
            finally
            {
                buildingAssets = wasBuilding;
            }
        }

        /// <summary>
        /// Each frame: Start where due and Update on every enabled behaviour of every active object,
        /// one step of each running coroutine, the clips and sounds advanced, then the objects
        /// destroyed during the frame removed.
        /// </summary>
        public static void PlayFrames(int count, float deltaTime)
        {
            for (int frame = 0; frame < count; frame++)
            {
                Time.deltaTime = deltaTime;
                KeyValuePair<MonoBehaviour, IEnumerator>[] running = coroutines.ToArray();

                foreach (Behaviour b in LiveBehaviours())
                {
                    if (!b.started)
                    {
                        b.started = true;
                        b.Receive("Start");
                    }

                    if (b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.Receive("Update");
                    }
                }

                foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in running)
                {
                    if (coroutines.Contains(coroutine) && !coroutine.Value.MoveNext())
                    {
                        coroutines.Remove(coroutine);
                    }
                }

                foreach (Behaviour b in LiveBehaviours())
                {
                    b.Tick(deltaTime);
                }

                while (destroyQueue.Count > 0)
                {
                    Object obj = destroyQueue[0];
                    destroyQueue.RemoveAt(0);
                    if (obj)
                    {
                        obj.Release();
                    }
                }
            }
        }

        private static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        yield return b;
                    }
                }
            }
        }
    }
}
