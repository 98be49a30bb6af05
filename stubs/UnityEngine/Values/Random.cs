// Stand-in for UnityEngine.Random: a process-wide generator seeded from the clock.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random(unchecked((int)System.DateTime.Now.Ticks));

        // In [0, 1], both ends included.
        public static float value => rng.Next(0, 0x1000001) / 16777216f;

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // In [min, max) when min < max; in (max, min] when max < min; min when they are equal.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return (int)(minInclusive + rng.NextInt64((long)maxExclusive - minInclusive));
            }
            if (minInclusive > maxExclusive)
            {
                return (int)(minInclusive - rng.NextInt64((long)minInclusive - maxExclusive));
            }
            return minInclusive;
        }
    }
}
