/*
 * Returns its pooled GameObject to GameObjectPoolMgr a set time after each enable. OnEnable and
 * the delayTime setter both start a countdown through the Timer singleton and keep its id in
 * m_Timer. StartTimer, the callback and OnDisable cancel a pending countdown before doing anything
 * else.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class AutoRecycleGameObject : MonoBehaviour
    {
        [SerializeField]
        private float m_DelayTime = 1.0f;

        /// <summary>
        /// -1 means no countdown is held; StartTimer and CancelTimer only act on a positive id.
        /// </summary>
        private int m_Timer = -1;

        public float delayTime
        {
            get
            {
                return m_DelayTime;
            }
            set
            {
                m_DelayTime = value;
                StartTimer();
            }
        }

        private void OnEnable()
        {
            StartTimer();
        }

        private void StartTimer()
        {
            if (m_Timer > 0)
            {
                CancelTimer();
            }
            m_Timer = Timer.S.Post2Scale(OnTimerTick, m_DelayTime);
        }

        private void OnTimerTick(int tick)
        {
            CancelTimer();
            GameObjectPoolMgr.S.Recycle(gameObject);
        }

        private void OnDisable()
        {
            CancelTimer();
        }

        private void CancelTimer()
        {
            // While the application is quitting, the Timer singleton is not touched and the stored
            // id is left as it is.
            if (MonoSingleton.isApplicationQuit)
            {
                return;
            }
            if (m_Timer > 0)
            {
                Timer.S.Cancel(m_Timer);
                m_Timer = -1;
            }
        }
    }
}
