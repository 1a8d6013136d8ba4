using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Finds IBaseHandler classes by class name and keeps one instance of each.
    /// </summary>
    public class HandlerMgr : TSingleton<HandlerMgr>
    {
        private readonly Dictionary<string, IBaseHandler> m_Handlers = new Dictionary<string, IBaseHandler>();

        /// <summary>
        /// The handler whose class is named name.
        /// </summary>
        public IBaseHandler GetHandlerByName(string name)
        {
            IBaseHandler handler;
            if (m_Handlers.TryGetValue(name, out handler))
            {
                return handler;
            }

            handler = (IBaseHandler)Activator.CreateInstance(FindHandlerType(name));
            m_Handlers.Add(name, handler);
            return handler;
        }

        private static Type FindHandlerType(string name)
        {
            foreach (Type type in typeof(IBaseHandler).Assembly.GetTypes())
            {
                if (!type.IsAbstract && typeof(IBaseHandler).IsAssignableFrom(type)
                    && type.Name == name)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
