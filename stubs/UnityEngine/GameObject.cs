// Stand-in for Unity's engine: GameObject (components, activation, tags, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>A template (prefab) object lives outside the scene: no messages, no frames.</summary>
        internal bool m_IsTemplate;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_IsTemplate = template;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!template)
            {
                Engine.RegisterObject(this);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return p != null ? p.m_GameObject.activeInHierarchy : !m_IsTemplate;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any non-empty string is stored as given, and null or empty becomes "Untagged". Unity
            // instead throws when the tag is not defined in the project's tag list.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag)
        {
            // This is a plain string comparison, so an undefined tag simply gives false. Unity
            // reports an error for a tag that is not defined.
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            SyncHierarchy();
        }

        /// <summary>Brings every component below this object in line with its active state (Awake, OnEnable, OnDisable).</summary>
        internal void SyncHierarchy()
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                Lifecycle.Sync(c);
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.SyncHierarchy();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return m_Transform;
            }
            Component c = Lifecycle.Create(componentType);
            AttachComponent(c);
            Lifecycle.Sync(c);
            return c;
        }

        /// <summary>Puts t in the place of this object's transform: same placement, parent, children and sibling position.</summary>
        void ReplaceTransform(Transform t)
        {
            Transform old = m_Transform;
            t.m_GameObject = this;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = t;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = t;
                t.m_Children.Add(child);
            }
            m_Components[m_Components.IndexOf(old)] = t;
            m_Transform = t;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_IsTemplate && !IsInTemplate())
            {
                Engine.RegisterComponent(c);
            }
        }

        internal bool IsInTemplate()
        {
            Transform t = m_Transform;
            while (t.m_Parent != null)
            {
                t = t.m_Parent;
            }
            return t.m_GameObject.m_IsTemplate;
        }


        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return new List<T>(Walk<T>(this, includeInactive)).ToArray();
        }

        /// <summary>Self first, then children depth first; inactive objects (in the scene) are skipped unless asked for.</summary>
        static IEnumerable<T> Walk<T>(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.m_ActiveSelf)
            {
                yield break;
            }
            foreach (T t in go.GetComponents<T>())
            {
                yield return t;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                foreach (T t in Walk<T>(child.m_GameObject, includeInactive))
                {
                    yield return t;
                }
            }
        }

        public void SendMessage(string methodName, object value)
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                if (!c.m_Destroyed)
                {
                    Lifecycle.Send(c, methodName, value, true);
                }
            }
        }

        /// <summary>An active object by name; with a leading "/", an active root object by name.</summary>
        public static GameObject Find(string name)
        {
            // Only leading slashes are trimmed, and the rest is compared with each object's name
            // as a whole, so "A/B" matches only an object literally named "A/B". Unity treats a
            // name containing '/' as a path and walks the hierarchy through it.
            IEnumerable<GameObject> objects = name.StartsWith('/') ? Engine.rootObjects : Engine.AllObjects();
            string n = name.TrimStart('/');
            foreach (GameObject go in objects)
            {
                if (go.name == n && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
