// Stand-in for UnityEngine's Random (Unity engine core), written for this project's scripts: backed by a System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        // 0 to 1.
        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        // min to max, both included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // min included, max excluded; min when max is not above it.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
        }
    }
}
