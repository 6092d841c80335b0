// Stands in for part of Unity's engine: UnityEngine.Random over a seedable System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int seed) { s_random = new System.Random(seed); }


        // Max exclusive for ints, inclusive for floats, as in Unity.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive >= maxExclusive ? minInclusive : s_random.Next(minInclusive, maxExclusive);
        }
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)s_random.NextDouble();
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = s_random.NextDouble() * 2.0 * System.Math.PI;
                double r = System.Math.Sqrt(s_random.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
            }
        }
    }
}
