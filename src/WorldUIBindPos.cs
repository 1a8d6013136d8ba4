using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// World UI element that keeps itself at a target's position (plus an offset) each frame.
    /// </summary>
    public class WorldUIBindPos : MonoBehaviour
    {
        [SerializeField]
        protected Vector3 m_Offset;

        protected Transform m_Target;

        public void SetTarget(Transform target)
        {
            m_Target = target;
            UpdatePos();
        }

        private void LateUpdate()
        {
            UpdatePos();
        }

        protected void UpdatePos()
        {
            if (m_Target != null)
            {
                transform.position = m_Target.position + m_Offset;
            }
        }
    }
}
