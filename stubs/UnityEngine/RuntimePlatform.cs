// Stand-in for the Unity engine: the platforms that the application can run on.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxEditor,
        LinuxPlayer,
        Android
    }
}
