using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A spawned effect; it removes itself when its life time runs out.
    /// </summary>
    public class ParticleCtrller : MonoBehaviour
    {
        [SerializeField]
        private float m_LifeTime = 1.5f;

        private float m_Time;

        private void OnEnable()
        {
            m_Time = 0;
        }

        private void Update()
        {
            m_Time += Time.deltaTime;
            if (m_Time >= m_LifeTime)
            {
                DestroyEffect(true);
            }
        }

        /// <summary>
        /// Destroys the effect's object; every caller passes true.
        /// </summary>
        public void DestroyEffect(bool destroy)
        {
            Destroy(gameObject);
        }
    }
}
