/*
 * Returns a random value from min up to max on a grid of step size, by drawing an index from
 * RandomHelper.Range and scaling it by step.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class CustomRandomHelper
    {
        public static int seed = 31;  

        static CustomRandomHelper()
        {
            seed = (int)System.DateTime.Now.Ticks;
        }

        public static float Range(float min, float max, float step)
        {
            seed = 214013 * seed + 2531011;

            // For min 0, max 10, step 3, count is 3, so the result is min plus 3 times the drawn
            // index.
            int count = (int)((max - min) / step);
            int index = RandomHelper.Range(0, count + 1);
            return min + step * index;
        }

        public static int Range(int min, int max, int step = 1)
        {
            seed = 214013 * seed + 2531011;

            int count = (max - min) / step;
            int index = RandomHelper.Range(0, count + 1);
            return min + step * index;
        }

    }
}
