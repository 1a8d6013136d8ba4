using System;

namespace Ixberex
{
    /// <summary>
    /// Scene path of a component singleton's object, e.g. "[App]/ApplicationMgr": the first name
    /// is a root object, the rest are children under it; missing ones are created.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TMonoSingletonAttribute : Attribute
    {
        private readonly string m_Path;

        public TMonoSingletonAttribute(string path)
        {
            m_Path = path;
        }

        public string path
        {
            get
            {
                return m_Path;
            }
        }
    }
}
