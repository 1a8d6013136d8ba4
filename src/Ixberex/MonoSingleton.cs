using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the component singletons; tells when the application is shutting down.
    /// </summary>
    public class MonoSingleton : MonoBehaviour
    {
        private static bool s_IsApplicationQuit;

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
                return s_IsApplicationQuit;
            }
        }

        private static void OnApplicationQuitting()
        {
            s_IsApplicationQuit = true;
        }
    }
}
