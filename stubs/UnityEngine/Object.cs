// Stand-in for Unity's engine: the base Object (names, Instantiate, Destroy, fake null).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? ""; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && m_Destroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Cloner.Instantiate(original, null, false);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false);
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace);
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(GameObject obj)
        {
            // Only a GameObject can be destroyed in this stub, and there is no delay argument;
            // Unity's Destroy takes any Object and an optional delay in seconds.
            if (IsNull(obj))
            {
                return;
            }
            Engine.QueueDestroy(obj);
        }

        /// <summary>There is one scene that never unloads, so there is nothing to do.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T t in Engine.FindObjects<T>())
            {
                return t;
            }
            return null;
        }
    }
}
