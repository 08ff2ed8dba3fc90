using System;

namespace StandardUtilities
{
    public static class RandomHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random number from min to max, both included.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (random)
            {
                return random.Next(min, max + 1);
            }
        }
    }
}
