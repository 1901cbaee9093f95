// Stand-in for the Unity engine: Random (one System.Random underneath, reseeded by InitState).
namespace UnityEngine
{
    public static class Random
    {
        // 2^24 steps: every step is exact in a float, and both 0 and 1 can come out.
        private const int STEPS = 1 << 24;

        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return s_Random.Next(0, STEPS + 1) / (float)STEPS; }
        }

        // min included, max excluded; Range(n, n) is n. With min > max the result is in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            if (min < max)
                return s_Random.Next(min, max);
            return min - s_Random.Next(0, min - max);
        }

        // Both ends included; min > max is allowed.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
