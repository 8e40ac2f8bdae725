// Stand-in for UnityEngine.Random (the real engine is not here): xorshift128 generator like Unity's,
// seeded by InitState; starts from a fixed seed so host runs are repeatable (Unity seeds randomly).
namespace UnityEngine
{
    public static partial class Random
    {
        static uint s0, s1, s2, s3;
        static Random() { InitState(0x5EED); }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// <summary>Random float in [0,1], both ends inclusive.</summary>
        public static float value => (Next() & 0x7FFFFF) / (float)0x7FFFFF;

        /// <summary>Float in [min,max] (inclusive).</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
