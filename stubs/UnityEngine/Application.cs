// Stand-in for the Unity engine: the running application. The host says which platform it runs on.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.LinuxEditor; }
        }
    }
}
