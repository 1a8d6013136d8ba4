// Stand-in for DOTween's ShortcutExtensions: tweens of a Transform, and killing tweens by target.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Fixed seed, so shakes follow the same random sequence on every run. DOTween draws from
        /// Unity's random generator instead.
        /// </summary>
        private static readonly System.Random s_Random = new System.Random(7);

        /// <summary>
        /// snapping is ignored here and values are never rounded. In DOTween, snapping set to true
        /// rounds them to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            return TweenValues.To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenValues.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return TweenValues.To(target, () => target.localPosition.x, v =>
            {
                Vector3 p = target.localPosition;
                p.x = v;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenValues.To(target, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v;
                target.localPosition = p;
            }, endValue, duration);
        }

        /// <summary>
        /// Rotates to world angles (Fast, FastBeyond360) or by them (LocalAxisAdd).
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        /// <summary>
        /// Rotates to local angles (Fast, FastBeyond360) or by them (LocalAxisAdd).
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenValues.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        /// <summary>
        /// Shakes the local position around where it was when the shake started, with about vibrato shakes a second
        /// (randomness in degrees turns each shake from the opposite of the last) fading out, and ends back there.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 start = Vector3.zero;
            Vector3[] points = null;
            ValueTweener<float> t = TweenValues.To(target, () =>
            {
                start = target.localPosition;
                points = ShakePoints(duration, strength, vibrato, randomness);
                return 0f;
            }, v => target.localPosition = start + SamplePoints(points, v), 1f, duration);
            t.m_Ease = Ease.Linear;
            return t;
        }

        /// <summary>
        /// Kills the tweens whose target is this component (e.g. transform.DOKill() kills that transform's tweens).
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            // complete is ignored, and the tweens stop where they stand. In DOTween, complete set
            // to true first sends them to their end values.
            TweenManager.Kill(target);
        }

        private static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                Quaternion start = Quaternion.identity;
                Func<Vector3> getter = () =>
                {
                    start = local ? target.localRotation : target.rotation;
                    return Vector3.zero;
                };
                Action<Vector3> setter = v =>
                {
                    Quaternion q = start * Quaternion.Euler(v.x, v.y, v.z);
                    if (local)
                    {
                        target.localRotation = q;
                    }
                    else
                    {
                        target.rotation = q;
                    }
                };
                return TweenValues.To(target, getter, setter, endValue, duration);
            }
            ValueTweener<Vector3> t = TweenValues.To(target,
                () => local ? target.localEulerAngles : target.eulerAngles,
                v =>
                {
                    if (local)
                    {
                        target.localEulerAngles = v;
                    }
                    else
                    {
                        target.eulerAngles = v;
                    }
                }, endValue, duration);
            if (mode == RotateMode.Fast)
            {
                t.adjustEnd = TweenValues.ShortestEuler;
            }
            return t;
        }

        private static Vector3[] ShakePoints(float duration, float strength, int vibrato, float randomness)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count + 1];
            double angle = s_Random.NextDouble() * 360;
            for (int i = 1; i < count; i++)
            {
                float amount = strength * (count - i) / count;
                angle += 180 + (s_Random.NextDouble() * 2 - 1) * randomness;
                double rad = angle * Math.PI / 180;
                points[i] = new Vector3((float)(Math.Cos(rad) * amount), (float)(Math.Sin(rad) * amount), 0);
            }
            points[0] = Vector3.zero;
            points[count] = Vector3.zero;
            return points;
        }

        private static Vector3 SamplePoints(Vector3[] points, float t)
        {
            int segments = points.Length - 1;
            float pos = Math.Max(0, Math.Min(1, t)) * segments;
            int i = Math.Min(segments - 1, (int)pos);
            return TweenValues.LerpVector3(points[i], points[i + 1], pos - i);
        }
    }
}
