// Stand-in for the Unity engine: loads the prefabs the host registered, and the game's text
// resources from the Resources folder that the build copies beside the game.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            Object prefab;
            if (Engine.prefabs.TryGetValue(path, out prefab))
            {
                return prefab as T;
            }

            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }
}
