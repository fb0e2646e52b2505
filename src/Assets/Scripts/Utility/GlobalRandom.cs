/*
 * One System.Random is shared by all callers. Upper bounds are exclusive, so
 * GetNextRandomNumber(0, 2) returns 0 or 1, and max must not be below min.
 */
using System;

namespace Assets.Scripts.Utility
{
    public static class GlobalRandom
    {
        private static Random randomNumberGenerator = new Random();

        public static int GetNextRandomNumber()
        {
            return randomNumberGenerator.Next();
        }

        public static int GetNextRandomNumber(int max)
        {
            return randomNumberGenerator.Next(max);
        }

        public static int GetNextRandomNumber(int min, int max)
        {
            return randomNumberGenerator.Next(min, max);
        }
    }
}
