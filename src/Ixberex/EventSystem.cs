using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Event bus keyed by int ids (enum keys are converted). A handler registered twice is called
    /// twice; UnRegister removes one registration. Handlers added during a Send wait for the next
    /// Send; a handler removed during a Send is not called afterwards.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private class Entry
        {
            public Run fun;
            public bool removed;
        }

        private readonly Dictionary<int, List<Entry>> m_Handlers = new Dictionary<int, List<Entry>>();

        public void Register<T>(T key, Run fun) where T : IConvertible
        {
            int id = ToKey(key);
            List<Entry> list;
            if (!m_Handlers.TryGetValue(id, out list))
            {
                list = new List<Entry>();
                m_Handlers.Add(id, list);
            }
            list.Add(new Entry { fun = fun });
        }

        public void UnRegister<T>(T key, Run fun) where T : IConvertible
        {
            List<Entry> list;
            if (!m_Handlers.TryGetValue(ToKey(key), out list))
            {
                return;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].fun == fun)
                {
                    list[i].removed = true;
                    list.RemoveAt(i);
                    return;
                }
            }
        }

        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            int id = ToKey(key);
            List<Entry> list;
            if (!m_Handlers.TryGetValue(id, out list) || list.Count == 0)
            {
                return;
            }

            Entry[] snapshot = list.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                if (!snapshot[i].removed)
                {
                    snapshot[i].fun(id, param);
                }
            }
        }

        private static int ToKey<T>(T key) where T : IConvertible
        {
            return key.ToInt32(CultureInfo.InvariantCulture);
        }
    }
}
