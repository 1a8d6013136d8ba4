/*
 * Blends linearly between evenly spaced colors in an array, treating precent as a position from
 * the first color to the last.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ColorGradientHelper
    {
        public static Color CalcualteColor(Color[] colors, float precent)
        {
            if (precent >= 1)
                return colors[colors.Length - 1];

            // With 3 colors and precent 0.75: step is 0.5, index 1, start 0.5 and per 0.5, so the
            // result is halfway between colors[1] and colors[2]. A single color makes step
            // infinite, index 0, and returns that color.
            float step = 1f / (colors.Length - 1);
            int index = (int)(precent / step);
            if (index >= colors.Length - 1)
                return colors[colors.Length - 1];

            float start = step * index;

            float per = (precent - start) / step;

            Color start_color = colors[index];
            Color end_color = colors[index + 1];

            float per1 = 1f - per;
            float r = start_color.r * per1 + end_color.r * per;
            float g = start_color.g * per1 + end_color.g * per;
            float b = start_color.b * per1 + end_color.b * per;
            float a = start_color.a * per1 + end_color.a * per;

            return new Color(r, g, b, a);
        }
    }
}
