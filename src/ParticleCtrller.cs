using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A spawned effect; it removes itself when its life time runs out (0 or less keeps it).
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
            if (m_LifeTime <= 0)
            {
                return;
            }
            m_Time += Time.deltaTime;
            if (m_Time >= m_LifeTime)
            {
                DestroyEffect(true);
            }
        }

        /// <summary>
        /// true destroys the effect's object; false only hides it.
        /// </summary>
        public void DestroyEffect(bool destroy)
        {
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
