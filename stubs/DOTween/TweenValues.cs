// Stand-in for DOTween's value plug-ins: how floats, vectors and colours are blended, and the making of tweeners.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenValues
    {
        internal static ValueTweener<float> To(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Register(target, new ValueTweener<float>(getter, setter, endValue, duration, LerpFloat));
        }

        internal static ValueTweener<Vector3> To(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(target, new ValueTweener<Vector3>(getter, setter, endValue, duration, LerpVector3));
        }

        internal static ValueTweener<Color> To(object target, Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            return Register(target, new ValueTweener<Color>(getter, setter, endValue, duration, LerpColor));
        }

        private static ValueTweener<T> Register<T>(object target, ValueTweener<T> t)
        {
            t.target = target;
            TweenManager.Add(t);
            return t;
        }

        /// <summary>Unclamped, so eases that overshoot (Back, Elastic) and incremental loops go past the end.</summary>
        internal static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(LerpFloat(a.x, b.x, t), LerpFloat(a.y, b.y, t), LerpFloat(a.z, b.z, t));
        }

        internal static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(LerpFloat(a.r, b.r, t), LerpFloat(a.g, b.g, t), LerpFloat(a.b, b.b, t), LerpFloat(a.a, b.a, t));
        }

        /// <summary>
        /// The end angles reached the short way from the start, axis by axis (RotateMode.Fast).
        /// </summary>
        internal static Vector3 ShortestEuler(Vector3 from, Vector3 to)
        {
            return new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
        }

        private static float DeltaAngle(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }
    }
}
