// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour, coroutines and the messages called by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_EnabledSent;
        internal bool m_Started;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        /// <summary>Whether the engine counts this component as switched on (Behaviour.enabled; always true for others).</summary>
        internal virtual bool IsEnabledFlag { get { return true; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (m_GameObject != null)
                {
                    Lifecycle.Sync(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }

        internal override bool IsEnabledFlag { get { return m_Enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> m_Coroutines;

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, where StartCoroutine returns a Coroutine
        /// that can be yielded on or passed to StopCoroutine. As in Unity, the routine runs up to
        /// its first yield before the call returns.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }
            Coroutine co = new Coroutine(routine);
            if (m_Coroutines == null)
            {
                m_Coroutines = new List<Coroutine>();
            }
            m_Coroutines.Add(co);
            co.Step();
        }

        public void StopAllCoroutines()
        {
            if (m_Coroutines == null)
            {
                return;
            }
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                co.m_Done = true;
            }
            m_Coroutines.Clear();
        }

        internal void RunCoroutines()
        {
            if (m_Coroutines == null || m_Coroutines.Count == 0)
            {
                return;
            }
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (m_Destroyed || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
                if (!co.m_Done && co.m_StartFrame != Time.frameCount)
                {
                    co.Step();
                }
            }
            m_Coroutines.RemoveAll(c => c.m_Done);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>A running coroutine: its iterator and the time it waits for.</summary>
    internal sealed class Coroutine
    {
        readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_StartFrame;
        double m_WaitUntil = double.MinValue;

        internal Coroutine(IEnumerator routine)
        {
            m_Routine = routine;
            m_StartFrame = Time.frameCount;
        }

        internal void Step()
        {
            if (m_Done)
            {
                return;
            }
            if (m_WaitUntil != double.MinValue)
            {
                if (Time.s_Time + 1e-5 < m_WaitUntil)
                {
                    return;
                }
                m_WaitUntil = double.MinValue;
            }
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.ReportException(e);
                m_Done = true;
                return;
            }
            if (m_Done)
            {
                return;
            }
            if (!more)
            {
                m_Done = true;
                return;
            }
            // Only WaitForSeconds makes the routine wait; any other yielded value, including a
            // nested IEnumerator or null, resumes it on the next frame. In Unity, yielding a
            // nested IEnumerator instead runs that routine and waits until it has finished. The
            // 1e-5 tolerance above lets a wait end on the frame its time is reached despite
            // rounding.
            if (m_Routine.Current is WaitForSeconds ws)
            {
                m_WaitUntil = Time.s_Time + ws.m_Seconds;
            }
        }
    }

    /// <summary>Creates components and calls their messages by name, as Unity does.</summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static Component Create(Type type)
        {
            return (Component)Activator.CreateInstance(type, true);
        }

        /// <summary>The message method on the type or its base types, private ones included; the most derived wins.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            (Type, string) key = (type, name);
            if (s_Methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls the message; a returned IEnumerator runs as a coroutine when asked. Exceptions are logged, as Unity does.</summary>
        internal static void Send(Component c, string name, object arg, bool runCoroutine)
        {
            MethodInfo m = FindMessage(c.GetType(), name);
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException ?? e);
                return;
            }
            if (runCoroutine && result is IEnumerator routine && c is MonoBehaviour mb && !mb.m_Destroyed)
            {
                mb.StartCoroutine(routine);
            }
        }

        /// <summary>Brings one component in line with its object's state: Awake once active, then OnEnable/OnDisable.</summary>
        internal static void Sync(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed || go == null || go.m_Destroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            if (active && !c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake", null, false);
                if (c.m_Destroyed)
                {
                    return;
                }
                active = go.activeInHierarchy;
            }
            bool want = active && c.IsEnabledFlag && c.m_Awoken;
            if (want && !c.m_EnabledSent)
            {
                c.m_EnabledSent = true;
                Send(c, "OnEnable", null, false);
            }
            else if (!want && c.m_EnabledSent)
            {
                c.m_EnabledSent = false;
                Send(c, "OnDisable", null, false);
            }
            if (!active && c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
        }
    }
}
