/*
 * Holds one component of type T per T. It is created on the first read of S and created again once
 * the old one is destroyed. CreateInstance finds or builds the GameObject path named by the
 * attribute or the type, reuses a T already there or adds one, and keeps that path's root across
 * scene loads. OnSingletonInit runs on the first read of S after creation, never during it.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Component singleton. Reading S creates it (again after its object was destroyed) on the
    /// object named by its [TMonoSingleton] path, or on a root object named after the type, then
    /// calls OnSingletonInit once.
    /// </summary>
    public class TMonoSingleton<T> : MonoSingleton where T : TMonoSingleton<T>
    {
        /// <summary>
        /// Static per closed type, so each T has its own instance; both the constructor and
        /// CreateInstance set it.
        /// </summary>
        private static T m_Instance;
        /// <summary>
        /// True while AddComponent runs, because Unity calls Awake inside it. Reads of S from Awake
        /// then get the instance without running OnSingletonInit early.
        /// </summary>
        private static bool m_IsCreating;

        /// <summary>
        /// Per instance, so a recreated instance gets its own OnSingletonInit call.
        /// </summary>
        private bool m_IsSingletonInit;

        protected TMonoSingleton()
        {
            // Recorded here so that reads of S inside T's own Awake already see this instance.
            if (m_Instance == null)
            {
                m_Instance = (T)this;
            }
        }

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    CreateInstance();
                }

                if (!m_IsCreating && !m_Instance.m_IsSingletonInit)
                {
                    // Set before the call so a read of S inside OnSingletonInit does not run it
                    // again.
                    m_Instance.m_IsSingletonInit = true;
                    m_Instance.OnSingletonInit();
                }
                return m_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }

        private static void CreateInstance()
        {
            // Cleared first so the constructor's null check accepts the component added below.
            m_Instance = null;

            GameObject go = FindOrCreatePath(GetPath());
            m_IsCreating = true;
            try
            {
                // A T already on the object, such as one placed in the scene, is reused instead of
                // adding a second.
                T com = go.GetComponent<T>();
                if (com == null)
                {
                    com = go.AddComponent<T>();
                }
                m_Instance = com;
            }
            finally
            {
                // Cleared even if adding the component throws, so later reads can still create and
                // initialise.
                m_IsCreating = false;
            }

            // Unity keeps only root objects across scene loads, so the walk climbs to the top of
            // the path and marks that whole tree.
            Transform root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            DontDestroyOnLoad(root.gameObject);
        }

        private static string GetPath()
        {
            // Inherited attributes count, so a path set on a base class applies. An empty path
            // falls back to the type name.
            object[] attrs = typeof(T).GetCustomAttributes(typeof(TMonoSingletonAttribute), true);
            if (attrs.Length > 0)
            {
                string path = ((TMonoSingletonAttribute)attrs[0]).path;
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
            }
            return typeof(T).Name;
        }

        private static GameObject FindOrCreatePath(string path)
        {
            // Empty parts are dropped. For example, "/Managers//Audio" gives a root Managers with
            // a child Audio.
            string[] names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            // A leading "/" limits the search to root objects.
            GameObject go = GameObject.Find("/" + names[0]);
            // A new root is made when no root has the name, so the path always starts at a root.
            if (go == null || go.transform.parent != null)
            {
                go = new GameObject(names[0]);
            }

            for (int i = 1; i < names.Length; i++)
            {
                // Each later name is looked up among the current object's direct children and is
                // created there when missing.
                Transform child = go.transform.Find(names[i]);
                if (child == null)
                {
                    GameObject childObj = new GameObject(names[i]);
                    childObj.transform.SetParent(go.transform, false);
                    child = childObj.transform;
                }
                go = child.gameObject;
            }
            return go;
        }
    }
}
