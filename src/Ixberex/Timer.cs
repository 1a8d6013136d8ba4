using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Frame-driven timers. Post2Scale counts game (scaled) time, Post2Really real (unscaled)
    /// time. A timer fires at most once a frame. Callbacks may post and cancel timers: new ones
    /// start counting next frame, cancelled ones are not called again.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimerItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeat;
            public int tick;
            public float remain;
            public bool isReally;
            public bool isDone;
        }

        private readonly List<TimerItem> m_Items = new List<TimerItem>();
        private readonly List<TimerItem> m_Posted = new List<TimerItem>();
        private readonly Dictionary<int, TimerItem> m_ItemById = new Dictionary<int, TimerItem>();
        private int m_NextId;

        /// <summary>
        /// Calls cb(1) once after delay seconds of scaled time; returns the timer id (> 0).
        /// </summary>
        public int Post2Scale(Action<int> cb, float delay)
        {
            return Post(cb, delay, 1, false);
        }

        /// <summary>
        /// Calls cb(tick) every interval seconds of real time, repeat times (-1: until
        /// cancelled); tick counts the calls from 1. Returns the timer id (> 0).
        /// </summary>
        public int Post2Really(Action<int> cb, float interval, int repeat)
        {
            return Post(cb, interval, repeat, true);
        }

        public void Cancel(int id)
        {
            TimerItem item;
            if (m_ItemById.TryGetValue(id, out item))
            {
                item.isDone = true;
                m_ItemById.Remove(id);
            }
        }

        private int Post(Action<int> cb, float interval, int repeat, bool isReally)
        {
            TimerItem item = new TimerItem
            {
                id = ++m_NextId,
                callback = cb,
                interval = Mathf.Max(0, interval),
                repeat = repeat,
                remain = Mathf.Max(0, interval),
                isReally = isReally,
            };
            m_Posted.Add(item);
            m_ItemById.Add(item.id, item);
            return item.id;
        }

        private void Update()
        {
            if (m_Posted.Count > 0)
            {
                m_Items.AddRange(m_Posted);
                m_Posted.Clear();
            }

            float scaledDelta = Time.deltaTime;
            float reallyDelta = Time.unscaledDeltaTime;

            // Only the items present at the start of the frame; posts made by callbacks wait in
            // m_Posted until the next frame.
            int count = m_Items.Count;
            for (int i = 0; i < count; i++)
            {
                TimerItem item = m_Items[i];
                if (item.isDone)
                {
                    continue;
                }

                item.remain -= item.isReally ? reallyDelta : scaledDelta;
                if (item.remain > 0)
                {
                    continue;
                }

                item.tick++;
                if (item.repeat > 0 && item.tick >= item.repeat)
                {
                    item.isDone = true;
                    m_ItemById.Remove(item.id);
                }
                else
                {
                    item.remain += item.interval;
                }
                item.callback(item.tick);
            }

            m_Items.RemoveAll(IsDone);
        }

        private static bool IsDone(TimerItem item)
        {
            return item.isDone;
        }
    }
}
