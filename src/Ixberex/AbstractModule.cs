using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A module added as a component; its setup runs in OnComAwake.
    /// </summary>
    public abstract class AbstractModule : MonoBehaviour
    {
        private void Awake()
        {
            OnComAwake();
        }

        protected virtual void OnComAwake()
        {
        }
    }
}
