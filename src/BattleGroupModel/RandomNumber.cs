/*
 * Shared pseudo-random source seeded with 10 by default, so the same calls give the same sequence
 * each run until Reset picks another seed.
 */
using UnityEngine;

namespace BattleGroupModel
{
    static class RandomNumber
    {
        static System.Random _random;

        static RandomNumber()
        {
            Reset();
        }

        public static void Reset()
        {
            _random = new System.Random(10);
        }

        public static void Reset(int seed)
        {
            _random = new System.Random(seed);
        }

        public static int GetRandomNumber(int min, int max)
        {
            // System.Random excludes max, so (1, 4) yields 1, 2 or 3.
            return _random.Next(min, max);
        }

        public static float GetRandomNumber(float min, float max)
        {
            return (float)_random.NextDouble() * (max - min) + min;
        }
    }
}
