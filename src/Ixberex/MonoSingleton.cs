using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the component singletons; tells when the application is shutting down.
    /// </summary>
    public class MonoSingleton : MonoBehaviour
    {
        private static bool m_IsApplicationQuit;

        static MonoSingleton()
        {
            Application.quitting += OnApplicationQuitting;
        }

        /// <summary>
        /// True once Application.quitting has fired; singletons may be gone by then.
        /// </summary>
        public static bool isApplicationQuit
        {
            get
            {
                return m_IsApplicationQuit;
            }
        }

        private static void OnApplicationQuitting()
        {
            m_IsApplicationQuit = true;
        }
    }
}
