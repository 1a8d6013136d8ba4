/*
 * Applies fixed steps to its transform on each tick of a timer started in Start: a world-space
 * move, an addition to the local Euler angles and an addition to the local scale. Each step is
 * skipped when its vector is zero. The timer id is kept so OnDestroy can cancel it.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TickTockAction : MonoBehaviour
    {
        [SerializeField]
        private Vector3 m_TransLate;
        [SerializeField]
        private Vector3 m_Rotation;
        [SerializeField]
        private Vector3 m_Scale;
        [SerializeField]
        private Transform m_MotionRoot;

        /// <summary>
        /// -1 means no timer is held.
        /// </summary>
        private int m_TimerID = -1;

        // Use this for initialization
        void Start()
        {
            // Registers OnTickTock with the Timer singleton, passing 1 and -1.
            m_TimerID = Timer.S.Post2Really(OnTickTock, 1, -1);
        }

        private void OnTickTock(int tick)
        {
            // Steps add up with no bound: m_TransLate (0, 0.5, 0) raises the object 0.5 world
            // units on each tick.
            if (m_TransLate != Vector3.zero)
            {
                if (m_TransLate.x != 0)
                {
                    this.transform.position += new Vector3(m_TransLate.x, 0, 0);
                }
                if (m_TransLate.y != 0)
                {
                    this.transform.position += new Vector3(0, m_TransLate.y, 0);
                }
                if (m_TransLate.z != 0)
                {
                    this.transform.position += new Vector3(0, 0, m_TransLate.z);
                }
            }

            if (m_Rotation != Vector3.zero)
            {
                if (m_Rotation.x != 0)
                {
                    // Adding each axis separately gives the same result as adding the whole
                    // vector; axes at zero are skipped.
                    this.transform.localEulerAngles += new Vector3(m_Rotation.x, 0, 0);
                }
                if (m_Rotation.y != 0)
                {
                    this.transform.localEulerAngles += new Vector3(0, m_Rotation.y, 0);
                }
                if (m_Rotation.z != 0)
                {
                    this.transform.localEulerAngles += new Vector3(0, 0, m_Rotation.z);
                }
            }

            if (m_Scale != Vector3.zero)
            {
                if (m_Scale.x != 0)
                {
                    // Scale grows tick by tick: m_Scale (0.1, 0, 0) takes x from 1 to 1.1, then
                    // 1.2, and onward.
                    this.transform.localScale += new Vector3(m_Scale.x, 0, 0);
                }
                if (m_Scale.y != 0)
                {
                    this.transform.localScale += new Vector3(0, m_Scale.y, 0);
                }
                if (m_Scale.z != 0)
                {
                    this.transform.localScale += new Vector3(0, 0, m_Scale.z);
                }
            }
        }

        void OnDestroy()
        {
            // The timer is cancelled only here, on destruction.
            if (m_TimerID != -1)
            {
                Timer.S.Cancel(m_TimerID);
                m_TimerID = -1;
            }
        }
    }
}
