// Stand-in for DOTween's Sequence: tweens and callbacks laid on one timeline, played as one tween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_Items = new List<Tween>();
        private float m_LastInsertTime;
        private float m_LastPos = -1;
        private int m_LastLoop = -1;

        internal Sequence() : base(Ease.Linear)
        {
        }

        /// <summary>
        /// Puts a tween on the timeline at a position; its own delay moves it later, as in DOTween.
        /// </summary>
        internal void DoInsert(float atPosition, Tween t)
        {
            if (t == null || t.m_Parent != null || t == this || !t.m_IsActive)
            {
                return;
            }
            TweenManager.Remove(t);
            t.m_Parent = this;
            if (t.m_Loops < 0)
            {
                t.m_Loops = 1;
            }
            t.m_SeqStart = atPosition + t.m_Delay;
            t.m_Delay = 0;
            m_LastInsertTime = t.m_SeqStart;
            m_Items.Add(t);
            m_Duration = Math.Max(m_Duration, t.m_SeqStart + t.fullDuration);
        }

        internal void DoAppend(Tween t)
        {
            DoInsert(m_Duration, t);
        }

        internal void DoJoin(Tween t)
        {
            DoInsert(m_LastInsertTime, t);
        }

        internal void DoAppendInterval(float interval)
        {
            m_LastInsertTime = m_Duration;
            m_Duration += Math.Max(0, interval);
        }

        internal void DoInsertCallback(float atPosition, TweenCallback callback)
        {
            CallbackTween t = new CallbackTween(callback);
            t.m_Parent = this;
            t.m_SeqStart = atPosition;
            m_Items.Add(t);
            m_Duration = Math.Max(m_Duration, atPosition);
        }

        internal override bool IsTargetGone()
        {
            if (base.IsTargetGone())
            {
                return true;
            }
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
                if (loop < m_LastLoop)
                {
                    Rewind();
                }
                else if (m_LoopType == LoopType.Yoyo)
                {
                    // The pass just left is finished; the next one goes the other way from there.
                    Render(m_LastLoop % 2 == 0 ? m_Duration : 0);
                }
                else
                {
                    Render(m_Duration);
                    Rewind();
                }
            }
            m_LastLoop = loop;
            Render(eased * m_Duration);
        }

        private void Rewind()
        {
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                m_Items[i].SeqRender(-1);
            }
            m_LastPos = -1;
        }

        private void Render(float pos)
        {
            if (pos >= m_LastPos)
            {
                for (int i = 0; i < m_Items.Count; i++)
                {
                    m_Items[i].SeqRender(pos - m_Items[i].m_SeqStart);
                }
            }
            else
            {
                for (int i = m_Items.Count - 1; i >= 0; i--)
                {
                    m_Items[i].SeqRender(pos - m_Items[i].m_SeqStart);
                }
            }
            m_LastPos = pos;
        }
    }
}
