// Stand-in for the Unity engine: random values.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random mRandom = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Next(), Next(), Next());
                    if (v.x * v.x + v.y * v.y + v.z * v.z <= 1f)
                    {
                        return v;
                    }
                }
            }
        }

        private static float Next()
        {
            return (float)(mRandom.NextDouble() * 2.0 - 1.0);
        }
    }
}
