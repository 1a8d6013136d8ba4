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
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        /// <summary>Whether the engine counts this component as switched on (Behaviour.enabled; always true for others).</summary>
        internal virtual bool IsEnabledFlag { get { return true; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return m_GameObject.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null) { m_GameObject.BroadcastMessage(methodName, value); }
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

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            if (m_Coroutines == null)
            {
                m_Coroutines = new List<Coroutine>();
            }
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        /// <summary>Starts a coroutine method of this object by name.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object r = Lifecycle.Send(this, methodName, value, false);
            return r is IEnumerator e ? StartCoroutine(e) : null;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (m_Coroutines == null || routine == null)
            {
                return;
            }
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (co.m_Root == routine)
                {
                    co.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            if (m_Coroutines == null)
            {
                return;
            }
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                co.Stop();
            }
            m_Coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Lifecycle.Send(this, methodName, null, false);
        }

        public static void print(object message)
        {
            Debug.Log(message);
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

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSecondsRealtime(float time)
        {
            m_Seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }
    }

    public sealed class WaitWhile : YieldInstruction
    {
        internal Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }
    }

    /// <summary>A running coroutine: a stack of iterators (nested IEnumerators run inside it) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_StartFrame;
        double m_WaitUntil = double.MinValue;
        bool m_WaitRealtime;
        Coroutine m_WaitFor;
        Func<bool> m_WaitPredicate;
        bool m_PredicateValue;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            m_Root = root;
            m_Stack.Push(root);
            m_StartFrame = Time.frameCount;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
        }

        internal void Step()
        {
            if (m_Done)
            {
                return;
            }
            if (m_WaitFor != null)
            {
                if (!m_WaitFor.m_Done)
                {
                    return;
                }
                m_WaitFor = null;
            }
            if (m_WaitUntil != double.MinValue)
            {
                double now = m_WaitRealtime ? Time.s_UnscaledTime : Time.s_Time;
                if (now + 1e-5 < m_WaitUntil)
                {
                    return;
                }
                m_WaitUntil = double.MinValue;
            }
            if (m_WaitPredicate != null)
            {
                if (m_WaitPredicate() != m_PredicateValue)
                {
                    return;
                }
                m_WaitPredicate = null;
            }
            while (m_Stack.Count > 0 && !m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds ws)
                {
                    m_WaitUntil = Time.s_Time + ws.m_Seconds;
                    m_WaitRealtime = false;
                }
                else if (y is WaitForSecondsRealtime wr)
                {
                    m_WaitUntil = Time.s_UnscaledTime + wr.m_Seconds;
                    m_WaitRealtime = true;
                }
                else if (y is Coroutine co)
                {
                    m_WaitFor = co;
                }
                else if (y is WaitUntil wu)
                {
                    m_WaitPredicate = wu.m_Predicate;
                    m_PredicateValue = true;
                }
                else if (y is WaitWhile ww)
                {
                    m_WaitPredicate = ww.m_Predicate;
                    m_PredicateValue = false;
                }
                return;
            }
            m_Done = true;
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
        internal static object Send(Component c, string name, object arg, bool runCoroutine)
        {
            MethodInfo m = FindMessage(c.GetType(), name);
            if (m == null)
            {
                return null;
            }
            object result;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    result = m.Invoke(c, null);
                }
                else
                {
                    object a = arg;
                    if (a != null && !ps[0].ParameterType.IsInstanceOfType(a))
                    {
                        return null;
                    }
                    if (a == null && ps[0].ParameterType.IsValueType)
                    {
                        a = Activator.CreateInstance(ps[0].ParameterType);
                    }
                    result = m.Invoke(c, new[] { a });
                }
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException ?? e);
                return null;
            }
            if (runCoroutine && result is IEnumerator routine && c is MonoBehaviour mb && !mb.m_Destroyed)
            {
                mb.StartCoroutine(routine);
            }
            return result;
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
