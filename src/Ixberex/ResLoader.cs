using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Named resource loader over Resources; names queued with Add2Load are loaded by LoadSync().
    /// </summary>
    public class ResLoader
    {
        private readonly List<string> m_Queue = new List<string>();

        public static ResLoader Allocate(string name)
        {
            return new ResLoader();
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
        /// Loads everything queued with Add2Load.
        /// </summary>
        public void LoadSync()
        {
            for (int i = 0; i < m_Queue.Count; i++)
            {
                Resources.Load(m_Queue[i]);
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
