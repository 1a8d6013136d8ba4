using System;

namespace Ixberex
{
    public static class RandomHelper
    {
        private static readonly Random m_Random = new Random();

        /// <summary>
        /// A random int in [min, max); min when max equals min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return m_Random.Next(min, max);
        }

        /// <summary>
        /// A random float between min and max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)m_Random.NextDouble() * (max - min);
        }
    }
}
