using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Named resource loader over Resources; names queued with Add2Load are loaded by LoadSync().
    /// </summary>
    public class ResLoader
    {
        private readonly string m_Name;
        private readonly List<string> m_Queue = new List<string>();
        private readonly List<Object> m_Loaded = new List<Object>();

        private ResLoader(string name)
        {
            m_Name = name;
        }

        public static ResLoader Allocate(string name)
        {
            return new ResLoader(name);
        }

        public string name
        {
            get
            {
                return m_Name;
            }
        }

        public void Add2Load(string name)
        {
            if (!string.IsNullOrEmpty(name) && !m_Queue.Contains(name))
            {
                m_Queue.Add(name);
            }
        }

        /// <summary>
        /// Loads a prefab by name.
        /// </summary>
        public GameObject LoadSync(string name)
        {
            return Resources.Load<GameObject>(name);
        }

        /// <summary>
        /// Loads everything queued with Add2Load and keeps it.
        /// </summary>
        public void LoadSync()
        {
            for (int i = 0; i < m_Queue.Count; i++)
            {
                Object res = Resources.Load(m_Queue[i]);
                if (res != null)
                {
                    m_Loaded.Add(res);
                }
            }
            m_Queue.Clear();
        }

        /// <summary>
        /// A sprite by name; the collection name is not needed to find it.
        /// </summary>
        public Sprite FindSprite(string collection, string name)
        {
            return Resources.Load<Sprite>(name);
        }
    }
}
