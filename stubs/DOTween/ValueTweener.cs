// Stand-in for DOTween's TweenerCore: tweens a value read and written through a getter and a setter.
using System;

namespace DG.Tweening
{
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> m_Getter;
        private readonly Action<T> m_Setter;
        private readonly Func<T, T, float, T> m_Lerp;
        private readonly T m_EndValue;
        private T m_From;
        private T m_To;

        /// <summary>
        /// Turns the start and end values into the end actually tweened to (RotateMode.Fast takes the short way).
        /// </summary>
        internal Func<T, T, T> adjustEnd;

        internal ValueTweener(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = Math.Max(0, duration);
            m_Lerp = lerp;
        }

        internal override void Startup()
        {
            m_From = m_Getter();
            m_To = adjustEnd != null ? adjustEnd(m_From, m_EndValue) : m_EndValue;
        }

        internal override void ApplyAt(float eased, int loop)
        {
            float t = m_LoopType == LoopType.Incremental ? eased + loop : eased;
            m_Setter(m_Lerp(m_From, m_To, t));
        }
    }
}
