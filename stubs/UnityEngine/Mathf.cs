// Stand-in for the Unity engine: float maths.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static float Min(float a, float b)
        {
            return System.Math.Min(a, b);
        }

        public static int RoundToInt(float f)
        {
            return (int)System.Math.Round(f);
        }

        public static float Clamp01(float value)
        {
            return System.Math.Max(0f, System.Math.Min(1f, value));
        }
    }
}
