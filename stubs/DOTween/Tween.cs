// Stand-in for DOTween's Tween: the base of tweeners and sequences, advanced by the engine's frames.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float m_Duration;
        internal float m_Delay;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease;
        internal TweenCallback m_OnComplete;
        internal bool m_IsActive = true;
        internal bool m_HasStarted;
        /// <summary>Where this tween starts inside its parent sequence.</summary>
        internal float m_SeqStart;
        /// <summary>The time last rendered inside the parent sequence; -1 while not reached.</summary>
        internal float m_SeqPos = -1;
        private float m_DelayElapsed;
        private float m_Elapsed;

        /// <summary>
        /// The object the tween works on (the Transform or Graphic of a shortcut); DOKill finds tweens by it.
        /// </summary>
        public object target { get; internal set; }

        internal Tween(Ease ease)
        {
            m_Ease = ease;
        }

        internal float fullDuration
        {
            get { return m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops; }
        }

        /// <summary>
        /// Reads the start values; runs once, when the tween starts after its delay.
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Shows the tween at an eased progress of the given loop (0-based).
        /// </summary>
        internal abstract void ApplyAt(float eased, int loop);

        internal virtual bool IsTargetGone()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        /// <summary>
        /// Shows the tween at a time past its delay, counted over all loops.
        /// </summary>
        internal void Goto(float time)
        {
            int loop;
            float frac;
            if (m_Duration <= 0)
            {
                loop = Math.Max(0, m_Loops - 1);
                frac = 1;
            }
            else if (m_Loops >= 0 && time >= fullDuration)
            {
                loop = m_Loops - 1;
                frac = 1;
            }
            else
            {
                loop = (int)(time / m_Duration);
                frac = (time - loop * m_Duration) / m_Duration;
            }
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                frac = 1 - frac;
            }
            ApplyAt(EaseCurves.Evaluate(m_Ease, frac), loop);
        }

        /// <summary>
        /// One frame of a tween that is not inside a sequence.
        /// </summary>
        internal void Update(float dt)
        {
            if (!m_IsActive)
            {
                return;
            }
            if (IsTargetGone())
            {
                m_IsActive = false;
                return;
            }
            if (!m_HasStarted)
            {
                m_DelayElapsed += dt;
                if (m_DelayElapsed < m_Delay)
                {
                    return;
                }
                dt = m_DelayElapsed - m_Delay;
                Begin();
            }
            m_Elapsed += dt;
            bool done = m_Loops >= 0 && m_Elapsed >= fullDuration;
            Goto(done ? fullDuration : m_Elapsed);
            if (done)
            {
                m_IsActive = false;
                if (m_OnComplete != null)
                {
                    m_OnComplete();
                }
            }
        }

        /// <summary>
        /// Shows the tween inside its parent sequence at a time from its own start there (negative: not reached).
        /// </summary>
        internal void SeqRender(float time)
        {
            float pos = time < 0 ? -1 : Math.Min(time, fullDuration);
            if (pos == m_SeqPos)
            {
                return;
            }
            if (pos < 0)
            {
                if (m_HasStarted)
                {
                    Goto(0);
                }
            }
            else
            {
                if (!m_HasStarted)
                {
                    Begin();
                }
                Goto(pos);
            }
            m_SeqPos = pos;
        }

        private void Begin()
        {
            m_HasStarted = true;
            Startup();
        }
    }
}
