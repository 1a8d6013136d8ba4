using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Finds IBaseHandler classes by class name and keeps one instance of each.
    /// </summary>
    public class HandlerMgr : TSingleton<HandlerMgr>
    {
        private readonly Dictionary<string, IBaseHandler> m_Handlers = new Dictionary<string, IBaseHandler>();

        /// <summary>
        /// The handler whose class is named name (short or full name), null if there is none.
        /// </summary>
        public IBaseHandler GetHandlerByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            IBaseHandler handler;
            if (m_Handlers.TryGetValue(name, out handler))
            {
                return handler;
            }

            Type type = FindHandlerType(name);
            if (type == null)
            {
                Debug.LogError("No handler class named " + name);
                return null;
            }

            handler = (IBaseHandler)Activator.CreateInstance(type);
            m_Handlers.Add(name, handler);
            return handler;
        }

        private static Type FindHandlerType(string name)
        {
            foreach (Type type in typeof(IBaseHandler).Assembly.GetTypes())
            {
                if (!type.IsAbstract && typeof(IBaseHandler).IsAssignableFrom(type)
                    && (type.Name == name || type.FullName == name))
                {
                    return type;
                }
            }
            return null;
        }
    }
}
