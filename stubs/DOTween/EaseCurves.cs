// Stand-in for DOTween's ease equations: the common curves; the rest fall back to OutQuad.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        private const float BACK = 1.70158f;
        private const float PI = (float)Math.PI;

        /// <summary>
        /// Eased progress for t in [0, 1]; Back and Elastic overshoot past 0 and 1.
        /// </summary>
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return Pow(t - 1, 3) + 1;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 + 4 * Pow(t - 1, 3);
                case Ease.InQuart: return Pow(t, 4);
                case Ease.OutQuart: return 1 - Pow(t - 1, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * Pow(t, 4) : 1 - 8 * Pow(t - 1, 4);
                case Ease.InQuint: return Pow(t, 5);
                case Ease.OutQuint: return 1 + Pow(t - 1, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * Pow(t, 5) : 1 + 16 * Pow(t - 1, 5);
                case Ease.InExpo: return t <= 0 ? 0 : Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0) return 0;
                    if (t >= 1) return 1;
                    return t < 0.5f ? 0.5f * Pow(2, 20 * t - 10) : 1 - 0.5f * Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1 - Sqrt(1 - t * t);
                case Ease.OutCirc: return Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - Sqrt(1 - 4 * t * t)) / 2 : (Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
                case Ease.InBack: return t * t * ((BACK + 1) * t - BACK);
                case Ease.OutBack:
                    {
                        float u = t - 1;
                        return u * u * ((BACK + 1) * u + BACK) + 1;
                    }
                case Ease.InOutBack:
                    {
                        float s = BACK * 1.525f;
                        float u = 2 * t;
                        if (u < 1) return 0.5f * (u * u * ((s + 1) * u - s));
                        u -= 2;
                        return 0.5f * (u * u * ((s + 1) * u + s) + 2);
                    }
                case Ease.InElastic:
                    {
                        if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                        const float p = 0.3f;
                        float u = t - 1;
                        return -(Pow(2, 10 * u) * (float)Math.Sin((u - p / 4) * 2 * PI / p));
                    }
                case Ease.OutElastic:
                    {
                        if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                        const float p = 0.3f;
                        return Pow(2, -10 * t) * (float)Math.Sin((t - p / 4) * 2 * PI / p) + 1;
                    }
                case Ease.InOutElastic:
                    {
                        if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                        const float p = 0.45f;
                        float u = 2 * t - 1;
                        float wave = (float)Math.Sin((u - p / 4) * 2 * PI / p);
                        if (u < 0) return -0.5f * Pow(2, 10 * u) * wave;
                        return 0.5f * Pow(2, -10 * u) * wave + 1;
                    }
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : OutBounce(2 * t - 1) / 2 + 0.5f;
                default: return -t * (t - 2);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        private static float Pow(float x, float y)
        {
            return (float)Math.Pow(x, y);
        }

        private static float Sqrt(float x)
        {
            return (float)Math.Sqrt(Math.Max(0, x));
        }
    }
}
