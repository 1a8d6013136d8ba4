// Stand-in for DOTween's ease equations: the curves the game uses, OutQuad (DOTween's default) as the default case.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        /// <summary>
        /// The overshoot for InBack and OutBack is fixed here. DOTween lets each tween set its own,
        /// with 1.70158 as its default.
        /// </summary>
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
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(PI * t) - 1);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 + 4 * Pow(t - 1, 3);
                case Ease.InBack: return t * t * ((BACK + 1) * t - BACK);
                case Ease.OutBack:
                    {
                        float u = t - 1;
                        return u * u * ((BACK + 1) * u + BACK) + 1;
                    }
                case Ease.OutElastic:
                    {
                        if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                        const float p = 0.3f;
                        return Pow(2, -10 * t) * (float)Math.Sin((t - p / 4) * 2 * PI / p) + 1;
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
    }
}
