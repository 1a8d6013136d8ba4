// Stand-in for DOTween's Sequence: tweens laid one after another on one timeline, played as one tween.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_Items = new List<Tween>();
        private int m_LastLoop = -1;

        internal Sequence() : base(Ease.Linear)
        {
        }

        /// <summary>
        /// Puts a tween at the end of the timeline.
        /// </summary>
        internal void DoAppend(Tween t)
        {
            TweenManager.Remove(t);
            t.m_SeqStart = m_Duration;
            m_Items.Add(t);
            m_Duration += t.fullDuration;
        }

        internal override bool IsTargetGone()
        {
            foreach (Tween t in m_Items)
            {
                if (t.IsTargetGone())
                {
                    return true;
                }
            }
            return false;
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float eased, int loop)
        {
            if (m_LastLoop >= 0 && loop != m_LastLoop)
            {
                Render(m_Duration);
                for (int i = m_Items.Count - 1; i >= 0; i--)
                {
                    m_Items[i].SeqRender(-1);
                }
            }
            m_LastLoop = loop;
            Render(eased * m_Duration);
        }

        private void Render(float pos)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                m_Items[i].SeqRender(pos - m_Items[i].m_SeqStart);
            }
        }
    }
}
