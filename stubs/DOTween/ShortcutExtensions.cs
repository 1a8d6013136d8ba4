// Stand-in for DOTween's ShortcutExtensions: tweens of a Transform, and killing tweens by target.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random s_Random = new System.Random(7);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenValues.To(target, () => target.position, v => target.position = snapping ? TweenValues.Snap(v) : v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenValues.To(target, () => target.position.x, v =>
            {
                Vector3 p = target.position;
                p.x = snapping ? (float)Math.Round(v) : v;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenValues.To(target, () => target.position.y, v =>
            {
                Vector3 p = target.position;
                p.y = snapping ? (float)Math.Round(v) : v;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenValues.To(target, () => target.localPosition, v => target.localPosition = snapping ? TweenValues.Snap(v) : v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenValues.To(target, () => target.localPosition.x, v =>
            {
                Vector3 p = target.localPosition;
                p.x = snapping ? (float)Math.Round(v) : v;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenValues.To(target, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = snapping ? (float)Math.Round(v) : v;
                target.localPosition = p;
            }, endValue, duration);
        }

        /// <summary>
        /// Rotates to world angles (Fast, FastBeyond360) or by them (WorldAxisAdd, LocalAxisAdd).
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        /// <summary>
        /// Rotates to local angles (Fast, FastBeyond360) or by them (WorldAxisAdd, LocalAxisAdd).
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenValues.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Shakes the local position around where it was when the shake started, with about vibrato shakes a second
        /// (randomness in degrees turns each shake from the opposite of the last), and ends back there.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            Vector3[] points = null;
            ValueTweener<float> t = TweenValues.To(target, () =>
            {
                start = target.localPosition;
                points = ShakePoints(duration, strength, vibrato, randomness, fadeOut);
                return 0f;
            }, v =>
            {
                Vector3 p = TweenValues.AddVector3(start, SamplePoints(points, v));
                target.localPosition = snapping ? TweenValues.Snap(p) : p;
            }, 1f, duration);
            t.m_Ease = Ease.Linear;
            return t;
        }

        /// <summary>
        /// Kills the tweens whose target is this component (e.g. transform.DOKill() kills that transform's tweens); returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                Quaternion start = Quaternion.identity;
                Func<Vector3> getter = () =>
                {
                    start = local ? target.localRotation : target.rotation;
                    return Vector3.zero;
                };
                Action<Vector3> setter = v =>
                {
                    Quaternion add = Quaternion.Euler(v.x, v.y, v.z);
                    Quaternion q;
                    if (mode == RotateMode.LocalAxisAdd)
                    {
                        q = start * add;
                    }
                    else if (local && target.parent != null)
                    {
                        // A world-axis turn expressed in the parent's space.
                        Quaternion parent = target.parent.rotation;
                        q = Quaternion.Inverse(parent) * add * parent * start;
                    }
                    else
                    {
                        q = add * start;
                    }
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

        private static Vector3[] ShakePoints(float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count + 1];
            double angle = s_Random.NextDouble() * 360;
            for (int i = 1; i < count; i++)
            {
                float amount = fadeOut ? strength * (count - i) / count : strength;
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
