// Stand-in for Unity's engine: the player loop (frames, messages, destroy queue) that the host and tests drive.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Stand-in only: runs frames of the one scene and holds its objects.</summary>
    public static class Engine
    {
        /// <summary>The fixed frame step (the game's 45 frames a second).</summary>
        public const float FrameStep = 1f / 45f;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        static readonly List<GameObject> s_DestroyQueue = new List<GameObject>();
        static bool s_Quit;

        /// <summary>Input and touch, at the start of a frame.</summary>
        public static event Action onBeforeFrame;
        /// <summary>Physics, after the FixedUpdate messages.</summary>
        public static event Action<float> onFixedUpdate;
        /// <summary>Tweens, after Update messages and coroutines, before LateUpdate.</summary>
        public static event Action<float> onAfterUpdate;
        /// <summary>Clearing one-frame input, at the end of a frame.</summary>
        public static event Action onAfterFrame;
        public static event Action onReset;

        /// <summary>Live root objects of the scene in creation (sibling) order.</summary>
        public static IEnumerable<GameObject> rootObjects
        {
            get
            {
                foreach (GameObject go in s_Roots.ToArray())
                {
                    if (!go.m_Destroyed)
                    {
                        yield return go;
                    }
                }
            }
        }

        /// <summary>Where Resources are read from: the Resources folder beside the running assembly.</summary>
        public static string resourcesPath
        {
            get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameStep);
            Raise(onBeforeFrame);

            foreach (Component c in s_Components.ToArray())
            {
                if (!c.m_Started && c.m_EnabledSent && !c.m_Destroyed)
                {
                    c.m_Started = true;
                    Lifecycle.Send(c, "Start", null, true);
                }
            }

            float dt = Time.deltaTime;
            // FixedUpdate and the physics hook run exactly once in every Step, with the frame's
            // own deltaTime. In Unity, FixedUpdate follows its own fixed timestep and can run
            // zero, one or several times in a single frame.
            SendAll("FixedUpdate");
            Raise(onFixedUpdate, dt);
            SendAll("Update");
            foreach (Component c in s_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Coroutines != null)
                {
                    mb.RunCoroutines();
                }
            }
            Raise(onAfterUpdate, dt);
            SendAll("LateUpdate");
            ProcessDestroyQueue();
            Raise(onAfterFrame);
        }

        /// <summary>Runs ceil(seconds * 45) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 45.0 - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>OnApplicationQuit to every object, Application.quitting, then PlayerPrefs saved. Once until Reset.</summary>
        public static void Quit()
        {
            if (s_Quit)
            {
                return;
            }
            s_Quit = true;
            foreach (Component c in s_Components.ToArray())
            {
                if (!c.m_Destroyed)
                {
                    Lifecycle.Send(c, "OnApplicationQuit", null, false);
                }
            }
            Application.RaiseQuitting();
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object at once (OnDisable/OnDestroy sent) and clears the stand-in's static state.</summary>
        public static void Reset()
        {
            s_DestroyQueue.Clear();
            // OnDestroy code may create objects again (a singleton read); those go too.
            for (int pass = 0; pass < 5 && s_Objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_Roots.ToArray())
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Roots.Clear();
            s_Components.Clear();
            s_DestroyQueue.Clear();
            s_Quit = false;
            Time.ResetClock();
            PlayerPrefs.DropCache();
            Resources.ClearCache();
            Raise(onReset);
        }

        internal static void ReportException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        static void SendAll(string message)
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (c.m_Started && c.m_EnabledSent && !c.m_Destroyed)
                {
                    Lifecycle.Send(c, message, null, false);
                }
            }
        }

        static void Raise(Action a)
        {
            if (a == null)
            {
                return;
            }
            try
            {
                a();
            }
            catch (Exception e)
            {
                ReportException(e);
            }
        }

        static void Raise(Action<float> a, float dt)
        {
            if (a == null)
            {
                return;
            }
            try
            {
                a(dt);
            }
            catch (Exception e)
            {
                ReportException(e);
            }
        }

        internal static void RegisterObject(GameObject go)
        {
            s_Objects.Add(go);
            if (go.m_Transform.m_Parent == null)
            {
                s_Roots.Add(go);
            }
        }

        internal static void RegisterComponent(Component c)
        {
            if (!(c is Transform))
            {
                s_Components.Add(c);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go) && s_Objects.Contains(go))
            {
                s_Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (s_Roots.Remove(go))
            {
                s_Roots.Insert(Mathf.Clamp(index, 0, s_Roots.Count), go);
            }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed)
                {
                    yield return go;
                }
            }
        }

        /// <summary>Components of the given type on active scene objects, in creation order.</summary>
        internal static IEnumerable<T> FindObjects<T>() where T : Object
        {
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && c is T t)
                    {
                        yield return t;
                    }
                }
            }
        }

        internal static void QueueDestroy(GameObject go)
        {
            s_DestroyQueue.Add(go);
        }

        static void ProcessDestroyQueue()
        {
            GameObject[] due = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (GameObject go in due)
            {
                DestroyNow(go);
            }
        }

        /// <summary>Destroys at once: OnDisable then OnDestroy to every component below, children included.</summary>
        static void DestroyNow(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        mb.StopAllCoroutines();
                    }
                    if (c.m_EnabledSent && !c.m_Destroyed)
                    {
                        c.m_EnabledSent = false;
                        Lifecycle.Send(c, "OnDisable", null, false);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c.m_Awoken && !c.m_Destroyed)
                    {
                        Lifecycle.Send(c, "OnDestroy", null, false);
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
            s_Roots.Remove(go);
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                s_Objects.Remove(g);
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    s_Components.Remove(c);
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                Collect(child.m_GameObject, all);
            }
        }
    }
}
